using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Webkit;
using Newtonsoft.Json;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Display;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class FeedingCanteenActivity : FrameActivity
    {
        private ScrollView scrollview;
        private ViewGroup container;
        private string ActionType;
        private AlertDialog alertConfirm = null;

        public ClaimInfo Model { get; private set; }

        private FeedingService feedingService = new FeedingService();
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContent(Resource.Layout.FeedingCanteen);
            Caption = "供餐上报 - 自建食堂";
            scrollview = FindViewById<ScrollView>(Resource.Id.scrollview);
            container = FindViewById<ViewGroup>(Resource.Id.container);
            var btnAdd = FindViewById(Resource.Id.btn_add);
            btnAdd.Click += AddClick;
            var btnSubmit = FindViewById(Resource.Id.btn_report);
            btnSubmit.Click += ReportedClick;
            Model = JsonConvert.DeserializeObject<ClaimInfo>(Intent.GetStringExtra("Model"));
            // A nonzero ClaimId means an existing report; its dishes are fetched and added as rows
            // when the reply arrives.
            if (Model.ClaimId != 0)
            {
                Loading.Show();
                feedingService.GetClaim(new GetClaimInfo.Request { ClaimId = Model.ClaimId }, GetClaimCompleted);
            }
            ActionType = Intent.GetStringExtra("ActionType");
            // A missing ActionType becomes an empty string so the Equals call below works; "View"
            // hides the submit area.
            if (string.IsNullOrEmpty(ActionType))
                ActionType = "";
            if (ActionType.Equals("View"))
            {
                var layoutReport = FindViewById(Resource.Id.layout_report);
                layoutReport.Visibility = ViewStates.Gone;
            }
        }

        private void GetClaimCompleted(Exception e, GetClaimInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short); return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc, ToastLength.Short); return;
            }
            // Only the first returned claim is used; an empty result adds no rows.
            var claim = response.Data.FirstOrDefault();
            if (claim != null)
            {
                Model.Menus = claim.Menus;
                foreach (var menu in Model.Menus)
                {
                    var row = LayoutInflater.Inflate(Resource.Layout.FeedingCanteenCookbookRow, null, false);
                    bindings.Add(new CookbookBinding(this, row, menu, Model.ClaimDate, this));
                    container.AddView(row);
                }
            }
        }

        void ReportedClick(object sender, EventArgs e)
        {
            SubmitData();
        }

        private void SubmitData()
        {
            // A report needs at least one dish; the rows in the container are the only source of
            // Model.Menus at submit time.
            if (bindings.Bindings.Count == 0)
            {
                ShowToast("请添加菜谱", ToastLength.Short); return;
            }
            List<ClaimMenuInfo> models = bindings.Bindings.Cast<CookbookBinding>().Select(m => m.Model).ToList();
            foreach (var md in models)
            {
                // A quantity box that is empty or holds 0 leaves MenuQty at 0, so this check also
                // catches dishes whose portions were never typed in.
                if (md.MenuQty == 0)
                {
                    ShowToast(string.Format("请输入{0}的份数", md.MenuName), ToastLength.Short);
                    return;
                }
            }
            Model.Menus = models;
            // The serving date may be at most 15 days in the past, counted from midnight today: on
            // the 20th, the 5th passes and the 4th is rejected.
            if (Model.ClaimDate < DateTime.Today.AddDays(-15))
            {
                ShowToast("供餐日期不能早于15天。", ToastLength.Short); return;
            }
            Loading.Show();
            // Decoding and JPEG-encoding photos is slow, so it runs off the UI thread; the service
            // call goes back through RunOnUiThread because it shows results on screen.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (var img in Model.ClaimImg)
                    {
                        // Images already marked "Url" or "Base64" are sent as they are; every other
                        // image is read from its local Path and sent inline as Base64.
                        if (img.UploadMethod == null)
                        {
                            using (var ms = new MemoryStream())
                            {
                                // InSampleSize 4 decodes at a quarter of the width and height, about
                                // 1/16 of the pixels: a 4000x3000 photo becomes 1000x750 before the
                                // JPEG quality-50 step.
                                var bmp = img.Path.Rotate(new BitmapFactory.Options { InSampleSize = 4 });
                                bmp.Compress(Bitmap.CompressFormat.Jpeg, 50, ms);
                                var byteArray = ms.ToArray();
                                img.UploadMethod = "Base64";
                                // A fresh GUID name keeps uploaded file names from colliding.
                                img.ImageName = string.Format("{0}.jpg", Guid.NewGuid());
                                img.ImageData = Convert.ToBase64String(byteArray);
                                bmp.Recycle();
                            }
                        }
                    }
                    foreach (var menu in Model.Menus)
                    {
                        // Only dishes that have a local photo and no image object yet get one built
                        // here (choosing a new photo clears the old object); dishes without a photo
                        // are sent with MenuImg left null.
                        if (menu.MenuImg == null && !string.IsNullOrEmpty(menu.Path))
                        {
                            using (var ms = new MemoryStream())
                            {
                                var bmp = menu.Path.Rotate(new BitmapFactory.Options { InSampleSize = 4 });
                                bmp.Compress(Bitmap.CompressFormat.Jpeg, 50, ms);
                                var byteArray = ms.ToArray();
                                menu.MenuImg = new UploadImageInfo { UploadMethod = "Base64", ImageName = string.Format("{0}.jpg", Guid.NewGuid()), ImageData = Convert.ToBase64String(byteArray) };
                                bmp.Recycle();
                            }
                        }
                    }
                    RunOnUiThread(() =>
                    {
                        // The "Editor" extra decides between update and add, and with it which
                        // ReportedCompleted overload receives the response.
                        if (Intent.GetBooleanExtra("Editor", false))
                            feedingService.UpdateClaim(new UpdateClaimInfo.Request { Claim = Model }, ReportedCompleted);
                        else
                            feedingService.AddClaim(new AddClaimInfo.Request { Claim = Model }, ReportedCompleted);
                    });
                }
                catch (Exception ex)
                {
                    // A photo that cannot be read or decoded ends the submit like a failed call.
                    RunOnUiThread(() =>
                    {
                        Loading.Hide();
                        ShowToast(ex.Message, ToastLength.Short);
                    });
                }
            });
        }

        private void ReportedCompleted(Exception e, AddClaimInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short); return;
            }
            // The server may ask for confirmation instead of giving a final result. Agreeing sets
            // Confirm to 1 and runs the whole submit again, so the same checks and image steps
            // repeat before the resend; cancelling leaves the screen as it is.
            if (response.ShowConfirm == 1 && !string.IsNullOrEmpty(response.ConfirmDesc))
            {
                this.alertConfirm = new AlertDialog.Builder(this).SetTitle("提示").SetMessage(response.ConfirmDesc)
                                            .SetNegativeButton("确认", (t, s) => { this.Model.Confirm = 1; SubmitData(); })
                                            .SetPositiveButton("取消", (t, s) => { return; }).Create();
                this.alertConfirm.Show();
            }
            else
            {
                if (response.Result.ResultNum != (int)EnumResult.Success)
                {
                    ShowToast(response.Result.ResultDesc, ToastLength.Short); return;
                }
                ShowToast("上报成功", ToastLength.Short);
                var intent = new Intent();
                // The caller receives the saved report as JSON under "Model".
                intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
                SetResult(Result.Ok, intent);
                Finish();
            }
        }

        private void ReportedCompleted(Exception e, UpdateClaimInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short); return;
            }
            if (response.ShowConfirm == 1 && !string.IsNullOrEmpty(response.ConfirmDesc))
            {
                this.alertConfirm = new AlertDialog.Builder(this).SetTitle("提示").SetMessage(response.ConfirmDesc)
                                            .SetNegativeButton("确认", (t, s) => { this.Model.Confirm = 1; SubmitData(); })
                                            .SetPositiveButton("取消", (t, s) => { return; }).Create();
                this.alertConfirm.Show();
            }
            else
            {
                if (response.Result.ResultNum != (int)EnumResult.Success)
                {
                    ShowToast(response.Result.ResultDesc, ToastLength.Short); return;
                }
                ShowToast("上报成功", ToastLength.Short);
                var intent = new Intent();
                // The "Id" extra is passed back unchanged so the caller can find the entry it
                // opened for editing.
                intent.PutExtra("Id", Intent.GetIntExtra("Id", 0));
                intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
                SetResult(Result.Ok, intent);
                Finish();
            }
        }

        private void AddClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CookbookCheckedActivity));
            intent.PutExtras(Intent.Extras);
            // The ids of dishes already on screen go to the picker as a comma-separated list, e.g.
            // "3,8,15".
            intent.PutExtra("Ids", string.Join(",", bindings.Bindings.Cast<CookbookBinding>().Select(m => m.Model.MenuId)));
            // Request code 1 is handled by this activity's OnActivityResult, which rebuilds every
            // row from the picker's result.
            StartActivityForResult(intent, 1);
            OverridePendingTransition(Resource.Animation.AnimActivitySlideInRight, Resource.Animation.AnimActivityNull);
        }

        /// <summary>
        /// One dish row: portion count, ingredient rows, and a dish photo. Its own request codes are
        /// 2 (camera) and 3 (gallery); codes 4 and 5 pass through it to the ingredient row that
        /// started them.
        /// </summary>
        private class CookbookBinding : ViewBinding<ClaimMenuInfo>
        {
            public ViewBindingManager bindings = new ViewBindingManager();
            private DisplayImageOptions options;
            private IImageLoadingListener animateFirstListener = new MyImageLoadingListener();
            private ImageView txtImage;
            private AlertDialog alertDialog = null;
            private Android.Net.Uri outputUri = null;
            private Android.Net.Uri uri = null;
            private DateTime claimDate;
            private Context container;

            public CookbookBinding(Activity context, View view) : base(context, view) { }
            /// <summary>
            /// claimDate is kept so that chosen photos can be checked against the serving day.
            /// </summary>
            public CookbookBinding(Activity context, View view, ClaimMenuInfo model, DateTime claimdate, Context parent) : base(context, view, model) { claimDate = claimdate; container = parent; }


            protected override void OnBinding()
            {
                options = new DisplayImageOptions.Builder().CacheOnDisc(true).Build();
                Caption = Model.MenuName;
                var img = View.FindViewById<ImageView>(Resource.Id.img);
                switch (Model.MenuTypeCode)
                {
                    case "Meat": img.SetImageResource(Resource.Drawable.ic_list_meat); break;
                    case "Vegetable": img.SetImageResource(Resource.Drawable.ic_list_vegetable); break;
                    case "Staple": img.SetImageResource(Resource.Drawable.ic_list_staple); break;
                    case "Soup": img.SetImageResource(Resource.Drawable.ic_list_soup); break;
                    default: img.SetImageResource(Resource.Drawable.ic_list_other); break;
                }
                var txtQty = View.FindViewById<EditText>(Resource.Id.txt_qty);
                txtQty.TextChanged += TextChanged;
                // A count of 0 leaves the box empty rather than showing "0".
                if (Model.MenuQty != 0)
                    txtQty.Text = Model.MenuQty.ToString();
                var container = View.FindViewById<ViewGroup>(Resource.Id.container);
                foreach (var item in Model.Materials)
                {
                    var row = Context.LayoutInflater.Inflate(Resource.Layout.FeedingCanteenCookbookMaterialRow, null, false);
                    bindings.Add(new MaterialBinding(Context, row, item) { Parent = this });
                    container.AddView(row);
                }
                txtImage = View.FindViewById<ImageView>(Resource.Id.txtImage);
                txtImage.Click += ImageClick;
                // Only an absolute, well-formed thumbnail URL is loaded; new dishes have none and
                // keep the placeholder.
                if (Uri.IsWellFormedUriString(Model.MenuImgThumUrl, UriKind.Absolute))
                {
                    ImageLoader.Instance.DisplayImage(Model.MenuImgThumUrl, txtImage, options, animateFirstListener);
                }
            }

            void ImageClick(object sender, EventArgs e)
            {
                if (alertDialog == null)
                {
                    Setting.CreateImageFolder();
                    this.alertDialog = new AlertDialog.Builder(Context).SetTitle("上传图片").SetMessage("请选择上传方式")
                        .SetNegativeButton("拍照", (t, s) =>
                        {
                            // Clickable marks this row as the one waiting for the camera or gallery
                            // result, so the activity forwards the result here; it is set only once
                            // a request is made, so a dismissed dialog leaves no row waiting.
                            Clickable = true;
                            // The output file is created once per row and reused for later shots
                            // from the same row.
                            if (outputUri == null)
                            {
                                outputUri = Android.Net.Uri.FromFile(new Java.IO.File(Setting.GetImageFolder(), string.Format("MyPhoto_{0}.jpg", Guid.NewGuid())));
                            }
                            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, outputUri);
                            // Results arrive at the activity, not the row; request code 2 is
                            // camera and 3 is gallery.
                            Context.StartActivityForResult(intent, 2);
                        })
                        .SetPositiveButton("相册", (t, s) =>
                        {
                            Clickable = true;
                            Intent intent = new Intent();
                            intent.SetType("image/*");
                            intent.SetAction(Intent.ActionGetContent);
                            Context.StartActivityForResult(intent, 3);
                        }).Create();
                }
                this.alertDialog.Show();
            }

            void TextChanged(object sender, TextChangedEventArgs e)
            {
                var txtQty = sender as EditText;
                if (string.IsNullOrEmpty(txtQty.Text))
                {
                    // An empty box is stored as 0, which submit then rejects.
                    Model.MenuQty = 0; return;
                }
                // Text that is not an integer counts as 0 too.
                Model.MenuQty = int.TryParse(txtQty.Text, out var value) ? value : 0;
            }

            public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // An ingredient row that opened the unit picker is also flagged, and it gets the
                // result first.
                var selected = bindings.Bindings.FirstOrDefault(m => m.Clickable);
                if (selected != null)
                {
                    selected.OnActivityResult(requestCode, resultCode, data);
                    selected.Clickable = false;
                }
                if (resultCode == Result.Ok)
                {
                    switch (requestCode)
                    {
                        case 2:
                            // The camera may return no data, or no Uri in it, when ExtraOutput was
                            // given; then the photo is at outputUri.
                            uri = data?.Data ?? outputUri;
                            var fileInfo = new FileInfo(uri.ToPath());
                            // Only the calendar day is compared, via "yyyy-MM-dd" strings, so any
                            // time on the serving day passes and a photo from the day before is
                            // refused.
                            if (claimDate.ToString("yyyy-MM-dd").Equals(fileInfo.CreationTime.ToString("yyyy-MM-dd")))
                            {
                                Model.Path = uri.ToPath();
                                // The new photo replaces any image encoded or loaded before.
                                Model.MenuImg = null;
                                txtImage.SetBitmap(Model.Path, new BitmapFactory.Options { InSampleSize = 4 });
                            }
                            else
                            {
                                Toast.MakeText(container, "照片拍摄日期必须与供餐日期一致", ToastLength.Long).Show();
                            }
                            break;
                        case 3:
                            uri = data?.Data ?? outputUri;
                            var imgFileInfo = new FileInfo(uri.ToPath());
                            if (claimDate.ToString("yyyy-MM-dd").Equals(imgFileInfo.CreationTime.ToString("yyyy-MM-dd")))
                            {
                                Model.Path = uri.ToPath();
                                // The new photo replaces any image encoded or loaded before.
                                Model.MenuImg = null;
                                txtImage.SetBitmap(Model.Path, new BitmapFactory.Options { InSampleSize = 4 });
                            }
                            else
                            {
                                Toast.MakeText(container, "照片拍摄日期必须与供餐日期一致", ToastLength.Long).Show();
                            }
                            break;
                    }
                }
            }

            public override void OnDestroy()
            {
                // Dismissing here keeps an open chooser dialog from outliving the activity's
                // window.
                if (this.alertDialog != null)
                {
                    this.alertDialog.Dismiss();
                }
            }

            /// <summary>
            /// One ingredient row with price, weight and their units; unit picks come back as
            /// request codes 4 (price unit) and 5 (weight unit).
            /// </summary>
            private class MaterialBinding : ViewBinding<ClaimMaterialInfo>
            {
                private TextView txtPriceUnit;
                private TextView txtWeightUnit;
                public MaterialBinding(Activity context, View view) : base(context, view) { }
                public MaterialBinding(Activity context, View view, ClaimMaterialInfo model) : base(context, view, model) { }

                protected override void OnBinding()
                {
                    Caption = Model.MaterialName;
                    var txtPriceQty = View.FindViewById<EditText>(Resource.Id.txt_price_qty);
                    // The handlers are attached before the text is filled in, so filling it parses
                    // the value straight back into the model.
                    txtPriceQty.TextChanged += PriceChanged;
                    var txtWeightQty = View.FindViewById<EditText>(Resource.Id.txt_weight_qty);
                    txtWeightQty.TextChanged += WeightChanged;
                    // F2 shows two decimals: 3.5 is shown as "3.50".
                    txtPriceQty.Text = Model.MaterialPrice.ToString("F2");
                    txtWeightQty.Text = Model.MaterialQty.ToString("F2");
                    txtPriceUnit = View.FindViewById<TextView>(Resource.Id.txt_price_unit);
                    txtPriceUnit.Text = string.Format("元/{0}", Model.MaterialPriceMeasureName);
                    // ContentDescription carries the request code for this unit box; UnitClick
                    // reads it back as an int.
                    txtPriceUnit.ContentDescription = "4";
                    txtPriceUnit.Click += UnitClick;
                    txtWeightUnit = View.FindViewById<TextView>(Resource.Id.txt_weight_unit);
                    txtWeightUnit.Text = Model.MaterialQtyMeasureName;
                    txtWeightUnit.ContentDescription = "5";
                    txtWeightUnit.Click += UnitClick;
                }

                void PriceChanged(object sender, TextChangedEventArgs e)
                {
                    var txtPriceQty = sender as EditText;
                    if (string.IsNullOrEmpty(txtPriceQty.Text))
                    {
                        // An empty price box counts as 0, and so does text that does not parse,
                        // such as a lone ".".
                        Model.MaterialPrice = 0; return;
                    }
                    Model.MaterialPrice = decimal.TryParse(txtPriceQty.Text, out var value) ? value : 0;
                }

                void WeightChanged(object sender, TextChangedEventArgs e)
                {
                    var txtWeightQty = sender as EditText;
                    if (string.IsNullOrEmpty(txtWeightQty.Text))
                    {
                        Model.MaterialQty = 0; return;
                    }
                    Model.MaterialQty = decimal.TryParse(txtWeightQty.Text, out var value) ? value : 0;
                }

                void UnitClick(object sender, EventArgs e)
                {
                    var view = sender as TextView;
                    var requestCode = Convert.ToInt32(view.ContentDescription);
                    // Both the dish row and this row are flagged so the result travels from the
                    // activity through the dish row down to here.
                    Parent.Clickable = Clickable = true;
                    var intent = new Intent(Context, typeof(ParameterActivity));
                    intent.PutExtra("Name", "Units");
                    // The picker is preselected with the unit of the box that was tapped.
                    intent.PutExtra("Key", requestCode == 4 ? Model.MaterialPriceMeasure : Model.MaterialQtyMeasure);
                    intent.PutExtra("Caption", "请选择单位");
                    Context.StartActivityForResult(intent, requestCode);
                    Context.OverridePendingTransition(Resource.Animation.AnimActivitySlideInRight, Resource.Animation.AnimActivityNull);
                }

                public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
                {
                    if (resultCode == Result.Ok)
                    {
                        // Codes 4 and 5 match the ContentDescription values set in OnBinding.
                        if (requestCode == 4)
                        {
                            var parameter = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                            Model.MaterialPriceMeasure = parameter.Key;
                            Model.MaterialPriceMeasureName = parameter.Caption;
                            txtPriceUnit.Text = string.Format("元/{0}", Model.MaterialPriceMeasureName);
                        }
                        if (requestCode == 5)
                        {
                            var parameter = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                            Model.MaterialQtyMeasure = parameter.Key;
                            Model.MaterialQtyMeasureName = parameter.Caption;
                            txtWeightUnit.Text = Model.MaterialQtyMeasureName;
                        }
                    }
                }
            }
        }

        private ViewBindingManager bindings = new ViewBindingManager();
        private Handler handler = new Handler();
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The flagged dish row gets the result first; codes it does not handle fall through to
            // the check below.
            var selected = bindings.Bindings.FirstOrDefault(m => m.Clickable);
            if (selected != null)
            {
                selected.OnActivityResult(requestCode, resultCode, data);
                selected.Clickable = false;
            }
            if (resultCode == Result.Ok && requestCode == 1)
            {
                // Picking dishes replaces every row: existing rows and what was typed into them
                // are dropped and rebuilt from the picker's list.
                bindings.Clear(); container.RemoveAllViews();
                List<MenuInfo> models = JsonConvert.DeserializeObject<List<MenuInfo>>(data.GetStringExtra("Models"));
                foreach (var item in models)
                {
                    var row = LayoutInflater.Inflate(Resource.Layout.FeedingCanteenCookbookRow, null, false);
                    bindings.Add(new CookbookBinding(this, row, new ClaimMenuInfo
                    {
                        MenuId = item.MenuId,
                        MenuTypeCode = item.MenuTypeCode,
                        MenuName = item.MenuName,
                        MenuBrand = item.MenuBrand,
                        Materials = item.Items.Select(i => new ClaimMaterialInfo
                        {
                            ClaimMaterialGuid = Guid.NewGuid().ToString(),
                            MenuDetailId = i.MenuDetailId,
                            MaterialId = i.MaterialId,
                            MaterialName = i.MaterialName,
                            MaterialImgUrl = i.MaterialImgUrl,
                            MaterialImgThumUrl = i.MaterialImgThumUrl,
                            MaterialPrice = i.DetailPrice,
                            MaterialPriceMeasure = i.DetailPriceMeasure,
                            MaterialPriceMeasureName = i.DetailPriceMeasureName,
                            MaterialQty = i.DetailQty,
                            MaterialQtyMeasure = i.DetailQtyMeasure,
                            MaterialQtyMeasureName = i.DetailQtyMeasureName
                        }).ToList()
                    }, Model.ClaimDate, this));
                    container.AddView(row);
                }
                // Posting waits until the new rows are laid out, so the scroll reaches the real
                // bottom.
                handler.Post(() => { scrollview.FullScroll(FocusSearchDirection.Down); });
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // An open confirmation dialog is dismissed along with the activity, then each row
            // closes its own dialog.
            if (this.alertConfirm != null)
            {
                this.alertConfirm.Dismiss();
            }
            bindings.Bindings.ForEach(m => { m.OnDestroy(); });
        }
    }
}
