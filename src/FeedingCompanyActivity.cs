/*
 * Runs the claim-reporting screen in which each dish row holds a quantity, a unit price, an
 * optional photo and editable ingredient rows with a weight and a unit. A ClaimInfo arrives as
 * JSON in the "Model" extra. When it has a ClaimId, its dishes are loaded from the service;
 * otherwise rows appear only after the dish picker returns. Every launched screen sets a Clickable
 * flag on the row that launched it. OnActivityResult follows those flags from the activity to the
 * dish row, and on to the ingredient row, to deliver the result. Submitting validates the rows and
 * encodes pending photos to Base64 on a worker thread. It then calls AddClaim or UpdateClaim on
 * the UI thread, and may resubmit with Confirm set after a server prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.IO;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class FeedingCompanyActivity : FrameActivity
    {
        /// <summary>
        /// Binds one ClaimMenuInfo to a dish row. It writes the quantity, price and chosen photo
        /// back into that model, and owns one MaterialBinding per ingredient. It handles request
        /// codes 2 (camera) and 3 (gallery) and passes other results to the ingredient row that is
        /// flagged Clickable.
        /// </summary>
        private class CookbookBinding : ViewBinding<ClaimMenuInfo>
        {
            private ImageView txtImage;

            /// <summary>
            /// Holds the ingredient rows. They are searched for a Clickable flag when a result
            /// arrives.
            /// </summary>
            public ViewBindingManager bindings = new ViewBindingManager();

            /// <summary>
            /// Built on the first photo click and reused for later clicks, so the setup inside runs
            /// only once per row.
            /// </summary>
            private AlertDialog alertDialog;

            /// <summary>
            /// The file the camera is told to write to. It is created on the first camera request
            /// and reused afterwards, so a later photo from this row targets the same file.
            /// </summary>
            private global::Android.Net.Uri outputUri;

            private global::Android.Net.Uri uri;

            /// <summary>
            /// The claim's supply date. A chosen photo is accepted only if its file was created on
            /// this calendar day.
            /// </summary>
            private DateTime claimDate;

            /// <summary>
            /// The activity passed in as parent. It is used as the Context for the date-mismatch
            /// toast.
            /// </summary>
            private Context container;

            private global::Com.Nostra13.Universalimageloader.Core.DisplayImageOptions options;

            private global::Com.Nostra13.Universalimageloader.Core.Listener.IImageLoadingListener animateFirstListener = new MyImageLoadingListener();
            
            public CookbookBinding(global::Android.App.Activity context, global::Android.Views.View view)
                : base(context, view)
            {
            }

            /// <summary>
            /// Only this constructor sets claimDate and container, and the activity uses only this
            /// one.
            /// </summary>
            public CookbookBinding(global::Android.App.Activity context, global::Android.Views.View view, ClaimMenuInfo model,DateTime claimdate,Context parent)
                : base(context, view, model)
            {
                claimDate = claimdate;
                container = parent;
            }

            protected override void OnBinding()
            {
                // Display options for the thumbnail with disc caching turned on, built again each
                // time the row is bound.
                options = new global::Com.Nostra13.Universalimageloader.Core.DisplayImageOptions.Builder()
                        .CacheOnDisc(true)
                        .Build();

                Caption = Model.MenuName;

                var icon = View.FindViewById<ImageView>(Resource.Id.Icon);

                // Picks the row icon from the dish type. Any code other than the four listed, null
                // included, gets the fifth icon.
                switch (Model.MenuTypeCode)
                {
                    case "Meat":
                        icon.SetImageResource(Resource.Drawable.feeding_company_icon_01);
                        break;

                    case "Vegetable":
                        icon.SetImageResource(Resource.Drawable.feeding_company_icon_02);
                        break;

                    case "Staple":
                        icon.SetImageResource(Resource.Drawable.feeding_company_icon_03);
                        break;

                    case "Soup":
                        icon.SetImageResource(Resource.Drawable.feeding_company_icon_04);
                        break;

                    default:
                        icon.SetImageResource(Resource.Drawable.feeding_company_icon_05);
                        break;
                }

                var txtNumber = View.FindViewById<EditText>(Resource.Id.Number);
                // The handler is attached before the stored value is written to the field. Writing
                // the text therefore runs NumberChanged, which parses it back: a stored 3 becomes
                // "3" and then 3 again.
                txtNumber.TextChanged += NumberChanged;

                // A zero quantity leaves the field empty rather than showing "0".
                if (Model.MenuQty != 0)
                {
                    txtNumber.Text = Model.MenuQty.ToString();
                }
  
                var txtAmount = View.FindViewById<EditText>(Resource.Id.Amount);
                txtAmount.TextChanged += PriceChanged;

                if (Model.MenuRealPrice != 0)
                {
                    // Shown with two decimals, so 12.5 appears as "12.50" and PriceChanged stores
                    // 12.50.
                    txtAmount.Text = Model.MenuRealPrice.ToString("F2");
                }

                var layout = View.FindViewById<ViewGroup>(Resource.Id.Layout);

                foreach (var m in Model.Materials)
                {
                    var view = Context.LayoutInflater.Inflate(Resource.Layout.feeding_company_cell, null, false);

                    // Each ingredient row keeps this dish row as its Parent, so UnitClick can flag
                    // both rows for result routing.
                    bindings.Add(new MaterialBinding(Context, view, m) { Parent = this });

                    layout.AddView(view);
                }

                txtImage = View.FindViewById<ImageView>(Resource.Id.Image);
                txtImage.Click += ImageClick;

                // Only an absolute, well-formed thumbnail URL is loaded. A null, empty or relative
                // value leaves the image view as the layout defines it.
                if (Uri.IsWellFormedUriString(Model.MenuImgThumUrl, UriKind.Absolute))
                {
                    global::Com.Nostra13.Universalimageloader.Core.ImageLoader.Instance.DisplayImage(
                        Model.MenuImgThumUrl, txtImage, options, animateFirstListener);
                }
            }

            /// <summary>
            /// Offers camera or gallery. Both start the request through the activity, so the result
            /// comes back to FeedingCompanyActivity.OnActivityResult, which finds this row by its
            /// Clickable flag.
            /// </summary>
            private void ImageClick(object sender, EventArgs e)
            {
                if (alertDialog == null)
                {
                    Setting.CreateImageFolder();

                    alertDialog = new AlertDialog.Builder(Context)
                                                 .SetTitle("上传图片")
                                                 .SetMessage("请选择上传方式")
                                                 .SetNegativeButton("拍照", delegate
                                                 {
                                                     // Marks this row as the one that should receive
                                                     // the activity result, only once a request is
                                                     // made: a dismissed dialog leaves no row waiting.
                                                     Clickable = true;

                                                     if (outputUri == null)
                                                     {
                                                         outputUri = global::Android.Net.Uri.FromFile(
                                                             new global::Java.IO.File(Setting.GetImageFolder(),
                                                                                            string.Format("MyPhoto_{0}.jpg", Guid.NewGuid())));
                                                     }

                                                     // The camera app writes the full image into
                                                     // outputUri. Code 2 tells this result apart from the
                                                     // gallery's code 3 in OnActivityResult.
                                                     var intent = new Intent(global::Android.Provider.MediaStore.ActionImageCapture);
                                                     intent.PutExtra(global::Android.Provider.MediaStore.ExtraOutput, outputUri);
                                                     Context.StartActivityForResult(intent, 2);
                                                 })
                                                 .SetPositiveButton("相册", delegate
                                                 {
                                                     Clickable = true;
                                                     var intent = new Intent();
                                                     intent.SetType("image/*");
                                                     intent.SetAction(Intent.ActionGetContent);
                                                     Context.StartActivityForResult(intent, 3);
                                                 })
                                                 .Create();
                }

                alertDialog.Show();
            }

            /// <summary>
            /// Keeps Model.MenuQty in step with the field on every keystroke, so SubmitData reads
            /// the models and never the views.
            /// </summary>
            void NumberChanged(object sender, TextChangedEventArgs e)
            {
                var editText = sender as EditText;

                if (string.IsNullOrEmpty(editText.Text))
                {
                    Model.MenuQty = 0;
                }
                else
                {
                    // Text that is not an integer (or overflows Int32) stores 0, as an empty field
                    // does, which SubmitData rejects as a missing quantity.
                    Model.MenuQty = int.TryParse(editText.Text, out var value) ? value : 0;
                }
            }

            void PriceChanged(object sender, TextChangedEventArgs e)
            {
                var editText = sender as EditText;

                if (string.IsNullOrEmpty(editText.Text))
                {
                    Model.MenuRealPrice = 0;
                }
                else
                {
                    // Parsing uses the current culture's decimal separator. An empty field, or text
                    // that does not parse such as a lone ".", becomes 0, which SubmitData reports
                    // as a missing price.
                    Model.MenuRealPrice = decimal.TryParse(editText.Text, out var value) ? value : 0;
                }
            }

            /// <summary>
            /// Called by the activity only when this row is flagged Clickable. The ingredient row
            /// that asked is served first and its flag is cleared whether or not the request
            /// succeeded. Codes 2 and 3 are then handled only on Result.Ok.
            /// </summary>
            public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                base.OnActivityResult (requestCode, resultCode, data);

                var binding = bindings.Bindings.FirstOrDefault(m => m.Clickable);

                if (binding != null)
                {
                    binding.OnActivityResult(requestCode, resultCode, data);
                    // The flag is cleared even on a cancelled result, so a later result cannot
                    // reach this ingredient row by mistake.
                    binding.Clickable = false;
                }

                if (resultCode == Result.Ok)
                {
                    switch (requestCode)
                    { 
                        case 2:
                        case 3:
                            // The camera writes to the file named by outputUri and may return no
                            // data intent or one with no Uri. In that case the pre-chosen file is
                            // used; a gallery pick supplies its own Uri.
                            uri = data?.Data ?? outputUri;
                            var fileInfo = new FileInfo(uri.ToPath());

                            // Only the day is compared and the time of day is ignored. A photo
                            // created on any other day is refused with a toast, and any photo kept
                            // before stays in place.
                            if (claimDate.ToString("yyyy-MM-dd").Equals(fileInfo.CreationTime.ToString("yyyy-MM-dd")))
                            {
                                Model.Path = uri.ToPath();
                                // The new photo replaces any image encoded or loaded before.
                                Model.MenuImg = null;
                                // The preview is decoded at a quarter of the width and height to
                                // save memory.
                                txtImage.SetBitmap(Model.Path, new BitmapFactory.Options { InSampleSize = 4 });
                            }
                            else
                            {
                                global::Android.Widget.Toast.MakeText(container, "照片拍摄日期必须与供餐日期一致", global::Android.Widget.ToastLength.Long).Show();
                            }

                            break;
                    }
                }
            }

            /// <summary>
            /// Dismisses the picker dialog if one was ever built. The activity calls this for every
            /// row when it is destroyed.
            /// </summary>
            public override void OnDestroy()
            {
                if (alertDialog != null)
                {
                    alertDialog.Dismiss();
                }
            }

            /// <summary>
            /// Binds one ClaimMaterialInfo to an ingredient row inside a dish row. It edits the
            /// quantity and handles request code 4 from the unit picker.
            /// </summary>
            private class MaterialBinding : ViewBinding<ClaimMaterialInfo>
            {
                private TextView txtWeightUnit;

                public MaterialBinding(global::Android.App.Activity context, global::Android.Views.View view)
                    : base(context, view)
                {
                }

                public MaterialBinding(global::Android.App.Activity context, global::Android.Views.View view, ClaimMaterialInfo model)
                    : base(context, view, model) 
                {
                }

                protected override void OnBinding()
                {
                    Caption = Model.MaterialName;

                    var txtNumber = View.FindViewById<EditText>(Resource.Id.Number);
                    txtNumber.TextChanged += WeightChanged;
                    // The handler is already attached, so the value makes a round trip through
                    // WeightChanged. Zero is shown as "0.00", unlike the dish fields, which stay
                    // empty.
                    txtNumber.Text = Model.MaterialQty.ToString("F2");

                    txtWeightUnit = View.FindViewById<TextView>(Resource.Id.WeightUnit);
                    txtWeightUnit.Text = Model.MaterialQtyMeasureName;
                    txtWeightUnit.Click += UnitClick;
                }

                /// <summary>
                /// Empty or unparseable text stores 0. Parsing uses the current culture.
                /// </summary>
                void WeightChanged(object sender, TextChangedEventArgs e)
                {
                    var editText = sender as EditText;

                    if (string.IsNullOrEmpty(editText.Text))
                    {
                        Model.MaterialQty = 0;
                    }
                    else
                    {
                        Model.MaterialQty = decimal.TryParse(editText.Text, out var value) ? value : 0;
                    }
                }

                private void UnitClick(object sender, EventArgs e)
                {
                    // Both flags are needed. The activity routes the result to the dish row first,
                    // and that row then routes it on to this one.
                    Parent.Clickable = Clickable = true;

                    var intent = new Intent(Context, typeof(ParameterActivity));
                    // Asks ParameterActivity for the "Units" list with the current quantity unit
                    // preselected by its key. The request goes through the activity.
                    intent.PutExtra("Name", "Units");
                    intent.PutExtra("Key", Model.MaterialQtyMeasure);
                    intent.PutExtra("Caption", "请选择单位");
                    Context.StartActivityForResult(intent, 4);
                    Context.OverridePendingTransition(Resource.Animation.right_in, Resource.Animation.left_out);
                }

                public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
                {
                    if (resultCode == Result.Ok)
                    {
                        switch (requestCode)
                        {
                            case 4:
                                // The picker returns its choice as JSON in the "Parameter" extra.
                                var model = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                                // One choice sets both the price unit and the quantity unit to the
                                // same key and caption.
                                Model.MaterialPriceMeasure = model.Key;
                                Model.MaterialPriceMeasureName = model.Caption;
                                Model.MaterialQtyMeasure = model.Key;
                                Model.MaterialQtyMeasureName = model.Caption;
                                txtWeightUnit.Text = Model.MaterialQtyMeasureName;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads, adds and updates claims. Its callbacks are GetClaimCompleted and the two
        /// ReportedCompleted overloads.
        /// </summary>
        private FeedingService feedingService = new FeedingService();

        private ScrollView scrollview;

        private ViewGroup container;

        /// <summary>
        /// One CookbookBinding per dish row. These are the rows SubmitData validates and sends.
        /// </summary>
        private ViewBindingManager bindings = new ViewBindingManager();

        /// <summary>
        /// Read from the "ActionType" extra. The value "View" hides the toolbar.
        /// </summary>
        private string ActionType;

        /// <summary>
        /// The most recent server confirmation dialog, dismissed in OnDestroy.
        /// </summary>
        private AlertDialog alertConfirm;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.feeding_company);
            Caption = "供餐上报 - 企业配餐";

            scrollview = FindViewById<ScrollView>(Resource.Id.Scrollview);

            container = FindViewById<ViewGroup>(Resource.Id.Container);

            var btnAdd = FindViewById(Resource.Id.Add);
            btnAdd.Click += AddClick;

            var btnReported = FindViewById(Resource.Id.Reported);
            btnReported.Click += ReportedClick;

            // The "Model" extra is required. The claim's date, images and id come from it and are
            // sent back when the claim is submitted.
            Model = JsonConvert.DeserializeObject<ClaimInfo>(Intent.GetStringExtra("Model"));

            // An existing claim loads its dishes asynchronously and builds the rows in
            // GetClaimCompleted. A new claim with ClaimId 0 starts with no rows.
            if (Model.ClaimId != 0)
            {
                Loading.Show();

                feedingService.GetClaim(new GetClaimInfo.Request
                {
                    ClaimId = Model.ClaimId
                }, GetClaimCompleted);
            }

            ActionType = Intent.GetStringExtra("ActionType");

            if (string.IsNullOrEmpty(ActionType))
            {
                // Null is replaced by "" so the Equals call below cannot throw.
                ActionType = "";
            }

            if (ActionType.Equals("View"))
            {
                FindViewById(Resource.Id.Toolbar).Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Reports a transport error or a non-success result as a toast. On success it takes only
        /// the first returned claim and builds one row per dish. New rows are appended to any rows
        /// already present.
        /// </summary>
        private void GetClaimCompleted(Exception e, GetClaimInfo.Response response)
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

            var data = response.Data.FirstOrDefault();

            if (data != null)
            {
                // The loaded dishes replace those in the incoming model, so each row's binding
                // edits the same object that Model.Menus holds.
                Model.Menus = data.Menus;
            
                foreach (var m in Model.Menus)
                {
                    var view = LayoutInflater.Inflate(Resource.Layout.feeding_company_item, null, false);

                    bindings.Add(new CookbookBinding(this, view, m, Model.ClaimDate, this));

                    container.AddView(view);
                }
            }
        }

        /// <summary>
        /// First routes the result to the dish row flagged Clickable and clears that flag, as
        /// CookbookBinding.OnActivityResult does for ingredient rows. Then it handles request code
        /// 1 from the dish picker.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            var binding = bindings.Bindings.FirstOrDefault(m => m.Clickable);

            if (binding != null)
            {
                binding.OnActivityResult(requestCode, resultCode, data);
                binding.Clickable = false;
            }

            if (resultCode == Result.Ok)
            {
                if (requestCode == 1)
                {
                    // A dish-picker result rebuilds every row from the returned list. Quantities,
                    // prices and photos already entered, even for dishes that were picked again,
                    // are discarded.
                    bindings.Clear();
                    container.RemoveAllViews();

                    var items = JsonConvert.DeserializeObject<List<MenuInfo>>(data.GetStringExtra("Models"));

                    foreach (var m in items)
                    {
                        var view = LayoutInflater.Inflate(Resource.Layout.feeding_company_item, null, false);

                        // A picked dish becomes a new ClaimMenuInfo with quantity and price at 0.
                        // SubmitData then requires the user to fill both in.
                        bindings.Add(new CookbookBinding(this, view, new ClaimMenuInfo
                        {
                            MenuId = m.MenuId,
                            MenuTypeCode = m.MenuTypeCode,
                            MenuName = m.MenuName,
                            MenuBrand = m.MenuBrand,
                            Materials = m.Items.Select(i => new ClaimMaterialInfo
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
                                }).ToList(),
                        }, Model.ClaimDate, this));

                        container.AddView(view);
                    }

                    // Posting the scroll defers it until the new rows have been added and laid
                    // out, so the view scrolls to the real bottom.
                    handler.Post(() => scrollview.FullScroll(FocusSearchDirection.Down));
                }
            }
        }

        private Handler handler = new Handler();

        /// <summary>
        /// Dismisses this activity's confirmation dialog and then each row's photo dialog.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (alertConfirm != null)
            {
                alertConfirm.Dismiss();
            }

            bindings.Bindings.ForEach(m => m.OnDestroy());
        }

        /// <summary>
        /// Opens the dish picker with request code 1. All current extras are forwarded along with
        /// "Ids", the comma-joined MenuIds of the current rows; rows with ids 5 and 9 give "5,9",
        /// and no rows give "".
        /// </summary>
        private void AddClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CookbookCheckedActivity));
            intent.PutExtras(Intent.Extras);
            intent.PutExtra("Ids", string.Join(",", bindings.Bindings.Cast<CookbookBinding>().Select(m => m.Model.MenuId)));

            StartActivityForResult(intent, 1);
            OverridePendingTransition(Resource.Animation.right_in, Resource.Animation.left_out);
        }

        public ClaimInfo Model { get; private set; }

        private void ReportedClick(object sender, EventArgs e)
        {
            SubmitData();
        }

        /// <summary>
        /// Validation runs in order: at least one row, then a quantity and a price on every row,
        /// with only the first failing dish reported. Model.Menus is then replaced, and the date is
        /// checked last.
        /// </summary>
        private void SubmitData()
        {
            if (bindings.Bindings.Count <= 0)
            {
                ShowToast("请添加菜谱", ToastLength.Short);

                return;
            }

            var models = bindings.Bindings.Cast<CookbookBinding>().Select(m => m.Model).ToList();

            foreach (var m in models)
            {
                if (m.MenuQty == 0)
                {
                    ShowToast(string.Format("请输入{0}的份数", m.MenuName), ToastLength.Short);

                    return;
                }

                if (m.MenuRealPrice == 0)
                {
                    ShowToast(string.Format("请输入{0}的单价", m.MenuName), ToastLength.Short);

                    return;
                }
            }

            Model.Menus = models;

            // The comparison is strict. A ClaimDate at midnight exactly 15 days before today
            // passes, while 16 days before is refused.
            if (Model.ClaimDate < DateTime.Today.AddDays(-15))
            {
                ShowToast("供餐日期不能早于15天。", ToastLength.Short);

                return;
            }

            // The loading indicator stays up until ReportedCompleted runs, or until the catch
            // block below hides it.
            Loading.Show();

            // Bitmap decoding and compression run off the UI thread. The service call is posted
            // back with RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (var m in Model.ClaimImg)
                    {
                        // Images already marked Url or Base64 are sent as they are. Each local image is
                        // downsampled by 4, saved as JPEG at quality 50, and sent as Base64 under a
                        // new random name.
                        if (m.UploadMethod == null)
                        {
                            using (var stream = new MemoryStream())
                            {
                                // Each image is decoded at a quarter of the width and height
                                // before being compressed.
                                var bitmap = m.Path.Rotate(new BitmapFactory.Options { InSampleSize = 4 });

                                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                                
                                byte[] bitmapData = stream.ToArray();

                                m.UploadMethod = "Base64";
                                m.ImageName = string.Format("{0}.jpg", Guid.NewGuid());
                                m.ImageData = Convert.ToBase64String(bitmapData);
                                bitmap.Recycle();
                            }
                        }
                    }

                    foreach (var m in Model.Menus)
                    {
                        // A dish that already has MenuImg is not re-encoded. This also means a repeat
                        // submit after a confirmation prompt reuses the encoding from the first pass,
                        // unless a new photo was chosen since, which clears MenuImg.
                        if (m.MenuImg == null)
						{
							if (! string.IsNullOrEmpty(m.Path))
							{
		                        using (var stream = new MemoryStream())
		                        {
									var bitmap = m.Path.Rotate(new BitmapFactory.Options { InSampleSize = 4 });

									bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);

									byte[] bitmapData = stream.ToArray();

		                            m.MenuImg = new UploadImageInfo
		                            {
		                                UploadMethod = "Base64",
		                                ImageName = string.Format("{0}.jpg", Guid.NewGuid()),
		                                ImageData = Convert.ToBase64String(bitmapData),
		                            };

									bitmap.Recycle();
		                        }
							}
                        }
                    }

                    RunOnUiThread(() =>
                    {
                        // A true "Editor" extra sends an update, and any other case adds a new
                        // claim. Each path has its own ReportedCompleted overload.
                        if (Intent.GetBooleanExtra("Editor", false))
                        {
                            feedingService.UpdateClaim(new UpdateClaimInfo.Request 
                            {
                                 Claim = Model
                            }, ReportedCompleted);
                        }
                        else
                        {
                            feedingService.AddClaim(new AddClaimInfo.Request 
                            {
                                 Claim = Model
                            }, ReportedCompleted);
                        }
                    });
                }
                catch (Exception e)
                {
                    // A photo that cannot be read or decoded ends the submit like a failed call:
                    // the loading indicator is hidden and the error is shown.
                    RunOnUiThread(() =>
                    {
                        Loading.Hide();

                        ShowToast(e.Message, ToastLength.Short);
                    });
                }
            });
        }

        /// <summary>
        /// Handles the add response. A server confirmation prompt is checked before the result
        /// code, so it is shown whatever ResultNum says. Otherwise a failure becomes a toast. On
        /// success the returned data goes back to the caller as JSON in "Model", and the activity
        /// finishes.
        /// </summary>
        private void ReportedCompleted(Exception e, AddClaimInfo.Response response)
        {
            Loading.Hide();

            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short);

                return;
            }

            if (response.ShowConfirm == 1 && !string.IsNullOrEmpty(response.ConfirmDesc))
            {
                alertConfirm = new AlertDialog.Builder(this)
                                            .SetTitle("提示")
                                            .SetMessage(response.ConfirmDesc)
                                            .SetNegativeButton("确认", delegate {
                                                // Confirming submits again with Confirm = 1.
                                                // Validation runs again, and any MenuImg already
                                                // encoded is reused. Cancelling leaves the screen as
                                                // it is.
                                                Model.Confirm = 1;

                                                SubmitData();
                                            })
                                            .SetPositiveButton("取消", delegate {})
                                            .Create();
                alertConfirm.Show();
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc, ToastLength.Short);

                return;
            }
            else
            {
                ShowToast("上报成功", ToastLength.Short);

                var intent = new Intent();
                intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
                SetResult(Result.Ok, intent);
                Finish();
            }
        }

        /// <summary>
        /// Works like the add handler, except that on success it also returns the "Id" extra it was
        /// started with, or 0 if that extra was absent.
        /// </summary>
        private void ReportedCompleted(Exception e, UpdateClaimInfo.Response response)
        {
            Loading.Hide();

            if (e != null)
            {
                ShowToast(e.Message, ToastLength.Short);

                return;
            }

            if (response.ShowConfirm == 1 && !string.IsNullOrEmpty(response.ConfirmDesc))
            {
                alertConfirm = new AlertDialog.Builder(this)
                                            .SetTitle("提示")
                                            .SetMessage(response.ConfirmDesc)
                                            .SetNegativeButton("确认", delegate {
                                                Model.Confirm = 1;

                                                SubmitData();
                                            })
                                            .SetPositiveButton("取消", delegate {})
                                            .Create();
                alertConfirm.Show();
            }
            else if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc, ToastLength.Short);

                return;
            }
            else
            {
                ShowToast("上报成功", ToastLength.Short);

                var intent = new Intent();
                // Returns the caller's "Id" so the caller can tell which claim was updated.
                intent.PutExtra("Id", Intent.GetIntExtra("Id", 0));
                intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
                SetResult(Result.Ok, intent);
                Finish();
            }
        }
    }
}
