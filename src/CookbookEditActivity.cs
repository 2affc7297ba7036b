/*
 * Creates a new dish, or edits one passed in as the JSON "Model" extra, then sends it to
 * CookbookService and returns the saved dish as JSON under "Model". Method, type, ingredient list
 * and each row's unit are chosen in other activities started for a result. OnActivityResult routes
 * each reply by request code: 1 and 2 for the picture, 3 for method, 4 for type, 5 for ingredients
 * and 6 for a row's unit. Each ingredient row is a MaterialBinding kept in bindings, with its view
 * in container, and SaveClick sends the MenuDetailInfo models those rows edit as Items. The
 * picture shown in txtImage is re-encoded as Base64 JPEG only when a new one was picked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Newtonsoft.Json;
using Android.Net;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Java.IO;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CookbookEditActivity : FrameActivity
    {
        public CookbookService cookbookService = new CookbookService();
        private AlertDialog alertDialog;
        /// <summary>
        /// Camera target file, created on first use and reused for later photos; OnDestroy deletes
        /// it.
        /// </summary>
        private Android.Net.Uri outputUri;
        /// <summary>
        /// Last picked or captured image; SaveClick treats a non-null value as meaning a new
        /// picture must be uploaded.
        /// </summary>
        private Android.Net.Uri uri;

        /// <summary>
        /// Codes sent with the dish. The text views hold the matching display names, which
        /// SaveClick validates and sends as names.
        /// </summary>
        private string modeCode;
        private string typeCode;
        private TextView txtMode, txtType;
        private EditText txtName, txtBrand;
        private ImageView txtImage;
        private ViewGroup container;
        /// <summary>
        /// Holds the ingredient rows; its Bindings list is what the material picker, the
        /// unit-result routing and SaveClick read.
        /// </summary>
        private ViewBindingManager bindings = new ViewBindingManager();

        /// <summary>
        /// Null when adding and set from the extra when editing; SaveClick uses it to choose
        /// between add and update.
        /// </summary>
        public MenuInfo Model { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.cookbookEditLayout);
            
            txtMode = FindViewById<TextView>(Resource.Id.txtMode);
            txtType = FindViewById<TextView>(Resource.Id.txtType);
            txtName = FindViewById<EditText>(Resource.Id.txtName);
            txtBrand = FindViewById<EditText>(Resource.Id.txtBrand);
            txtImage = FindViewById<ImageView>(Resource.Id.txtImage);
            txtImage.Click += ImageClick;
            container = FindViewById<ViewGroup>(Resource.Id.container);

            var mode = FindViewById(Resource.Id.llMode);
            mode.Click += ModeClick;
            var type = FindViewById(Resource.Id.llType);
            type.Click += TypeClick;

            var material = FindViewById(Resource.Id.addMaterial);
            material.Click += MaterialClick;

            var modelJson = Intent.GetStringExtra("Model");
            // An edit fills every field from the dish, including one row per existing ingredient
            // with its saved quantity and unit. Model's codes seed modeCode and typeCode, so an
            // untouched edit saves them unchanged.
            if (!string.IsNullOrEmpty(modelJson))
            {
                Model = JsonConvert.DeserializeObject<MenuInfo>(modelJson);
                Caption = "编辑菜谱";

                modeCode = Model.FoodMethodCode;
                txtMode.Text = Model.FoodMethodName;

                typeCode = Model.MenuTypeCode;
                txtType.Text = Model.MenuTypeName;

                txtName.Text = Model.MenuName;
                txtBrand.Text = Model.MenuBrand;
                foreach (var m in Model.Items)
                {
                    // Rows are inflated without a parent and added afterwards, so container holds
                    // the view while bindings holds the binding.
                    var view = LayoutInflater.Inflate(Resource.Layout.cookbookEditMentryLayout, null, false);
                    bindings.Add(new MaterialBinding(this, view, m));
                    container.AddView(view);
                }
                // Only the stored image URL is displayed and uri stays null, so saving without
                // picking a new picture keeps the existing image.
                ImageLoader.Instance.DisplayImage(Model.MenuImgUrl, txtImage, new DisplayImageOptions.Builder().CacheOnDisc(true).Build());
            }
            else
            {
                Caption = "新增菜谱";
            }

            var save = FindViewById(Resource.Id.btnSave);
            save.Click += SaveClick;

            var left = FindViewById(Resource.Id.llClose);
            left.Click += OnLeft;
        }
        
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The binding that set Clickable in UnitClick gets the result first, whatever the
            // request code or outcome. The flag is then cleared so a later result is not routed to
            // it; rows act only on code 6.
            var binding = bindings.Bindings.FirstOrDefault(m => m.Clickable);
            if(binding != null)
            {
                binding.OnActivityResult(requestCode, resultCode, data);
                binding.Clickable = false;
            }

            // A cancelled picker changes nothing here.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 1://拍照
                    case 2://图片
                        // The camera returns no Uri when it writes to ExtraOutput, so the
                        // prepared outputUri is used; the gallery returns the picked uri in data.
                        uri = data?.Data ?? outputUri;
                        var path = uri.ToPath();
                        // The decode options ask for a subsample of 4, a quarter of the width and
                        // height; SaveClick later compresses whatever bitmap txtImage shows, not
                        // the original file.
                        txtImage.SetBitmap(path, new BitmapFactory.Options { InSampleSize = 4 });
                        break;
                    case 3://选择饮食方式
                        // The picker replies with a Key and a Caption: the key is kept for the
                        // request, and the caption is shown and later sent as the name.
                        var mode = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        modeCode = mode.Key;
                        txtMode.Text = mode.Caption;
                        break;
                    case 4://选择类型
                        var type = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        typeCode = type.Key;
                        txtType.Text = type.Caption;
                        break;
                    case 5://选择原材料
                        // Bindings and views are cleared separately because they are tracked
                        // separately. Every row is rebuilt from the returned list, so quantities
                        // and units typed earlier are not kept, even for materials chosen again.
                        bindings.Clear();
                        container.RemoveAllViews();
                        var materials = JsonConvert.DeserializeObject<List<MaterialInfo>>(data.GetStringExtra("Models"));
                        // New rows start with the first configured quantity unit and take their
                        // price and price unit from each material's defaults.
                        var unit = ParameterManager.Units.FirstOrDefault();
                        foreach (var m in materials)
                        {
                            var view = LayoutInflater.Inflate(Resource.Layout.cookbookEditMentryLayout, null, false);
                            bindings.Add(new MaterialBinding(this, view, new MenuDetailInfo
                            {
                                MaterialId = m.MaterialId,
                                MaterialName = m.MaterialName,
                                MaterialImgUrl = m.MaterialImgUrl,
                                MaterialImgThumUrl = m.MaterialImgThumUrl,
                                DetailQtyMeasure = unit.Key,
                                DetailQtyMeasureName = unit.Caption,
                                DetailPrice = m.MaterialDefaultPrice,
                                DetailPriceMeasure = m.MaterialDefaultMeasure,
                                DetailPriceMeasureName = m.MaterialDefaultMeasureName
                            }));
                            container.AddView(view);
                        }
                        break;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Dismissed so the dialog does not outlive the activity's window.
            if (alertDialog != null) alertDialog.Dismiss();
            ClearCache();
        }

        private void ClearCache()
        {
            // Only the camera file is removed; gallery pictures are not touched.
            if (outputUri != null)
            {
                var path = outputUri.ToPath();
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
        }

        private void ModeClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "CookbookMode");
            intent.PutExtra("Key", modeCode);
            intent.PutExtra("Caption", "请选择供餐方式");
            StartActivityForResult(intent, 3);
            OverridePendingTransition(Resource.Animation.trans_left_in, Resource.Animation.trans_right_out);
        }

        private void TypeClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "CookbookType");
            intent.PutExtra("Key", typeCode);
            intent.PutExtra("Caption", "请选择菜谱类型");
            StartActivityForResult(intent, 4);
            OverridePendingTransition(Resource.Animation.trans_left_in, Resource.Animation.trans_right_out);
        }

        private void MaterialClick(object sender, EventArgs e)
        {
            // The current material ids are sent comma-joined, e.g. rows for materials 3 and 7 send
            // "3,7"; the reply under code 5 replaces all rows.
            var ids = string.Join(",", bindings.Bindings.Cast<MaterialBinding>().Select(m => m.Model.MaterialId));
            var intent = new Intent(this, typeof(MaterialCheckedActivity));
            intent.PutExtra("Ids", ids);
            StartActivityForResult(intent, 5);
            OverridePendingTransition(Resource.Animation.trans_left_in, Resource.Animation.trans_right_out);
        }

        private void ImageClick(object sender, EventArgs e)
        {
            // The dialog is built once and shown again on later taps.
            if (alertDialog == null)
            {
                Setting.CreateImageFolder();
                alertDialog = new AlertDialog.Builder(this)
                   .SetTitle("上传图片")
                   .SetMessage("请选择上传方式")
                   .SetNegativeButton("拍照", (s, k) =>
                   {
                       // There is one file per activity: a second photo overwrites the first, and
                       // ClearCache has only this file to delete.
                       if (outputUri == null)
                       {
                           outputUri = Android.Net.Uri.FromFile(new Java.IO.File(Setting.GetImageFolder(), string.Format("MyPhoto_{0}.jpg", System.Guid.NewGuid())));
                       }

                       var intent = new Intent(MediaStore.ActionImageCapture);
                       // ExtraOutput makes the camera save the full-size picture into that file
                       // rather than return it in the result.
                       intent.PutExtra(MediaStore.ExtraOutput, outputUri);
                       StartActivityForResult(intent, 1);
                   })
                   .SetPositiveButton("相册", (s, k) =>
                   {
                       var intent = new Intent();
                       // Asks the system content picker for any image type; its result carries the
                       // chosen content uri in data.
                       intent.SetType("image/*");
                       intent.SetAction(Intent.ActionGetContent);
                       StartActivityForResult(intent, 2);

                   })
                   .Create();
            }
            alertDialog.Show();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first gap with a toast; method and type are
            // checked by their display text, not by their codes.
            if (string.IsNullOrEmpty(txtMode.Text))
            {
                ShowToast("请选择供餐方式", ToastLength.Short);
                return;
            }

            if (string.IsNullOrEmpty(txtType.Text))
            {
                ShowToast("请选择菜谱类型", ToastLength.Short);
                return;
            }

            if (string.IsNullOrEmpty(txtName.Text))
            {
                ShowToast("请输入菜谱名称", ToastLength.Short);
                return;
            }

            if (bindings.Bindings.Count <= 0)
            {
                ShowToast("请选择原料", ToastLength.Short);
                return;
            }

            // A zero quantity also covers text that was empty or failed to parse, because
            // WeightTextChanged stores 0 in those cases.
            foreach (var m in bindings.Bindings.Cast<MaterialBinding>())
            {
                if (m.Model.DetailQty == 0)
                {
                    ShowToast(string.Format("请输入{0}的分量", m.Model.MaterialName), ToastLength.Short);
                    return;
                }
            }

            if (Model == null)
            {
                // A new dish needs a picture; an edit can keep its old one.
                if (uri == null)
                {
                    ShowToast("请上传图片", ToastLength.Short);
                    return;
                }

                byte[] bitmapData = null;
                // The bitmap currently displayed in txtImage is compressed in memory at JPEG
                // quality 50 and sent inline as Base64 under a random .jpg name.
                using (var stream = new System.IO.MemoryStream())
                {
                    (txtImage.Drawable as BitmapDrawable).Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                    bitmapData = stream.ToArray();
                }

                Loading.Show();
                // Items are the same MenuDetailInfo objects the rows edited, so typed quantities
                // and chosen units go out as they stand.
                cookbookService.AddMenu(new AddMenuInfo.Request
                {
                    Menu = new MenuInfo
                    {
                        OrganizationId = Setting.User.OrganizationId,
                        FoodMethodCode = modeCode,
                        FoodMethodName = txtMode.Text,
                        MenuTypeCode = typeCode,
                        MenuTypeName = txtType.Text,
                        MenuName = txtName.Text,
                        MenuBrand = txtBrand.Text,
                        MenuImg = new UploadImageInfo
                        {
                            UploadMethod = "Base64",
                            ImageName = string.Format("{0}.jpg", Guid.NewGuid()),
                            ImageData = System.Convert.ToBase64String(bitmapData)
                        },
                        Items = bindings.Bindings.Cast<MaterialBinding>().Select(m => m.Model).ToList()
                    }
                }, SaveCompleted);
            }
            else
            {
                // By default the existing picture is referenced by URL, with its name taken from
                // the URL's last path segment, e.g. a URL ending in "/abc.jpg" gives "abc.jpg".
                var image = new UploadImageInfo
                {
                    UploadMethod = "Url",
                    ImageName = System.IO.Path.GetFileName(Model.MenuImgUrl),
                    ImageUrl = Model.MenuImgUrl,
                    ImageThumUrl = Model.MenuImgThumUrl
                };

                // Switching to Base64 replaces the name and adds the data; the old URL fields stay
                // set on the object.
                if (uri != null)
                {
                    byte[] bitmapData = null;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        (txtImage.Drawable as BitmapDrawable).Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                        bitmapData = stream.ToArray();
                    }

                    image.UploadMethod = "Base64";
                    image.ImageName = string.Format("{0}.jpg", Guid.NewGuid());
                    image.ImageData = System.Convert.ToBase64String(bitmapData);
                }

                Loading.Show();
                // The request rebuilds the whole dish from the form and takes only MenuId from
                // Model.
                cookbookService.UpdateMenu(new UpdateMenuInfo.Request
                {
                    Menu = new MenuInfo
                    {
                        OrganizationId = Setting.User.OrganizationId,
                        MenuId = Model.MenuId,
                        FoodMethodCode = modeCode,
                        FoodMethodName = txtMode.Text,
                        MenuTypeCode = typeCode,
                        MenuTypeName = txtType.Text,
                        MenuName = txtName.Text,
                        MenuBrand = txtBrand.Text,
                        MenuImg = image,
                        Items = bindings.Bindings.Cast<MaterialBinding>().Select(m => m.Model).ToList()
                    }
                }, SaveCompleted);
            }
            
        }

        /// <summary>
        /// Add and update have separate callback overloads because each service call takes a
        /// callback typed to its own response; both hand back the saved dish in the same way.
        /// </summary>
        private void SaveCompleted(System.Exception e, AddMenuInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short);
                return;
            }

            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc, ToastLength.Short);
                return;
            }
            var intent = new Intent();
            // The dish from the response, not the local form values, goes back to the caller.
            intent.PutExtra("Model", Newtonsoft.Json.JsonConvert.SerializeObject(response.Data));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }
        
        private void SaveCompleted(System.Exception e, UpdateMenuInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short);
                return;
            }

            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc, ToastLength.Short);
                return;
            }
            var intent = new Intent();
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }

        /// <summary>
        /// One ingredient row: it shows the material name as its caption, edits DetailQty through
        /// txtWeight and the quantity unit through a unit picker, and writes straight into its
        /// MenuDetailInfo.
        /// </summary>
        private class MaterialBinding : ViewBinding<MenuDetailInfo>
        {
            private EditText txtWeight;
            private TextView txtUnit;

            public MaterialBinding(Activity context, View view)
                : base(context, view)
            { }

            public MaterialBinding(Activity context, View view, MenuDetailInfo model)
                : base(context, view, model)
            { }

            /// <summary>
            /// Called from the base constructor, after Model is set.
            /// </summary>
            protected override void OnBinding()
            {
                Caption = Model.MaterialName;
                txtWeight = View.FindViewById<EditText>(Resource.Id.txtWeight);
                // F2 shows two decimals, e.g. 1.5 becomes "1.50"; the handler is attached after
                // the text is filled, so the initial value does not go through parsing.
                txtWeight.Text = Model.DetailQty.ToString("F2");
                txtWeight.TextChanged += WeightTextChanged;
                txtUnit = View.FindViewById<TextView>(Resource.Id.txtUnit);
                txtUnit.Text=string.Format("{0}/份",Model.DetailQtyMeasureName);
                txtUnit.Click += UnitClick;
            }

            private void UnitClick(object sender, EventArgs e)
            {
                // Marks this row so the activity's OnActivityResult forwards the unit reply to it;
                // the picker is started from the host activity, so the result arrives there and
                // not here.
                Clickable = true;
                var intent = new Intent(Context, typeof(ParameterActivity));
                intent.PutExtra("Name", "Units");
                intent.PutExtra("Key", Model.DetailQtyMeasure);
                intent.PutExtra("Caption", "请选择单位");
                Context.StartActivityForResult(intent, 6);
                Context.OverridePendingTransition(Resource.Animation.trans_left_in, Resource.Animation.trans_right_out);
            }

            public void WeightTextChanged(object sender, Android.Text.TextChangedEventArgs e)
            {
                // decimal.TryParse uses the current culture; unparsable text such as "1..5" stores
                // 0, which SaveClick reports as a missing quantity.
                if (string.IsNullOrEmpty(txtWeight.Text)) Model.DetailQty = 0;
                else Model.DetailQty = decimal.TryParse(txtWeight.Text, out var value) ? value : 0;
            }

            public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                if (resultCode == Result.Ok)
                {
                    switch (requestCode)
                    {
                        case 6://选择单位
                            var unit = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                            Model.DetailQtyMeasure = unit.Key;
                            Model.DetailQtyMeasureName = unit.Caption;
                            // A unit named X shows as "X/份", the same format OnBinding uses.
                            txtUnit.Text = string.Format("{0}/份", Model.DetailQtyMeasureName);
                            break;
                    }
                }
            }
        }
    }
}
