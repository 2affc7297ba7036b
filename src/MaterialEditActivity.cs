/*
 * Creates or edits one material record: its type, purchase mode, name, default price, price unit
 * and picture. The "Model" extra decides the mode: when present its JSON fills the form and
 * SaveClick sends an update, otherwise it sends an add. Type, unit and purchase mode are chosen on
 * ParameterActivity and the picture comes from the camera or gallery, all returning through
 * OnActivityResult under request codes 3, 4, 5 and 1, 2. Each save callback returns the server's
 * data as a JSON "Model" extra and closes the screen.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Newtonsoft.Json;
using IO = Java.IO;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class MaterialEditActivity : FrameActivity
    {
        /// <summary>
        /// Built on the first picture tap and reused after that; OnDestroy dismisses it.
        /// </summary>
        private AlertDialog alertDialog;
        /// <summary>
        /// outputUri is the camera's target file, made once per screen and deleted in ClearCache;
        /// uri is the last picture chosen, and stays null until one is picked, which SaveClick
        /// reads as no new image.
        /// </summary>
        private Android.Net.Uri outputUri, uri;
        /// <summary>
        /// typeCode, purchaseCode and unitCode hold the selected keys sent to the server, while the
        /// paired text views hold the captions that are sent as the names.
        /// </summary>
        private string typeCode;
        private TextView txtType;
        private string purchaseCode;
        private TextView txtPurchase;
        private EditText txtName;
        private EditText txtPrice;
        private ImageView txtImage;
        private string unitCode;
        private TextView txtUnit;
        private MaterialService materialService = new MaterialService();

        /// <summary>
        /// Null in add mode; SaveClick uses that null test to choose between adding and updating,
        /// and the update copies the id and organization from it.
        /// </summary>
        private MaterialInfo m_model;
        public MaterialInfo Model { get { return m_model; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContent(Resource.Layout.MaterialEdit);

            //查找控件
            txtType = FindViewById<TextView>(Resource.Id.txt_type);
            txtPurchase = FindViewById<TextView>(Resource.Id.txt_purchase);
            txtName = FindViewById<EditText>(Resource.Id.txt_name);
            txtPrice = FindViewById<EditText>(Resource.Id.txt_price);
            txtImage = FindViewById<ImageView>(Resource.Id.txt_image);
            txtImage.Click += ImageClick;
            txtUnit = FindViewById<TextView>(Resource.Id.txt_unit);
            txtUnit.Click += UnitClick;
            //默认单位
            ParameterModel unit = ParameterManager.Units.FirstOrDefault();
            unitCode = unit.Key;
            txtUnit.Text = string.Format("元/{0}", unit.Caption);

            //类型控件点击
            var typeView = FindViewById(Resource.Id.layout0);
            typeView.Click += TypeClick;
            //采购方式控件点击
            var purchaseView = FindViewById(Resource.Id.layout4);
            purchaseView.Click += PurchaseClick;

            //接收参数
            string json = Intent.GetStringExtra("Model");
            if (!string.IsNullOrEmpty(json))
            {
                m_model = JsonConvert.DeserializeObject<MaterialInfo>(json);
                Caption = "编辑原料";
                typeCode = Model.MaterialTypeCode;
                txtType.Text = Model.MaterialTypeName;
                purchaseCode = Model.PurchaseModel;
                txtPurchase.Text = Model.PurchaseModelName;
                txtName.Text = Model.MaterialName;
                // F2 keeps two decimals, so a price of 3.5 shows as 3.50.
                txtPrice.Text = Model.MaterialDefaultPrice.ToString("F2");
                unitCode = Model.MaterialDefaultMeasure;
                txtUnit.Text = string.Format("元/{0}", Model.MaterialDefaultMeasureName);
                // Only the stored remote picture is shown here and uri stays null, so saving
                // without a new pick keeps the existing image by URL.
                ImageLoader.Instance.DisplayImage(Model.MaterialImgUrl, txtImage,
                    new DisplayImageOptions.Builder().CacheOnDisc(true).Build());
            }
            else
            {
                Caption = "新增原料";
            }

            //保存
            var btnSave = FindViewById(Resource.Id.btn_save);
            btnSave.Click += SaveClick;
            //返回
            var btnLeft = FindViewById(Resource.Id.btn_left);
            btnLeft.Click += OnLeft;
        }

        private void TypeClick(object sender, System.EventArgs e)
        {
            // Each picker gets the parameter list name, the current key and a title, and its
            // choice comes back as a "Parameter" JSON extra under this request code.
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "MaterialType");
            intent.PutExtra("Key", typeCode);
            intent.PutExtra("Caption", "请选择原料类型");
            this.StartActivityForResult(intent, 3);
            OverridePendingTransition(Resource.Animation.push_bottom_in, Resource.Animation.push_top_out);
        }
        private void PurchaseClick(object sender, System.EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "PurchaseModel");
            intent.PutExtra("Key", purchaseCode);
            intent.PutExtra("Caption", "请选择采购方式");
            this.StartActivityForResult(intent, 5);
            OverridePendingTransition(Resource.Animation.push_bottom_in, Resource.Animation.push_top_out);
        }
        private void UnitClick(object sender, System.EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "Units");
            intent.PutExtra("Key", unitCode);
            intent.PutExtra("Caption", "请选择单位");
            this.StartActivityForResult(intent, 4);
            OverridePendingTransition(Resource.Animation.push_bottom_in, Resource.Animation.push_top_out);
        }

        /// <summary>
        /// Checks run in screen order and stop at the first missing field. A price that does not
        /// parse is refused like a missing one.
        /// </summary>
        private void SaveClick(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(typeCode))
            {
                ShowToast("请选择原料类型");
                return;
            }
            if (string.IsNullOrEmpty(purchaseCode))
            {
                ShowToast("请选择采购方式");
                return;
            }
            if (string.IsNullOrEmpty(txtName.Text))
            {
                ShowToast("请输入原料名称");
                return;
            }
            // decimal.TryParse uses the device's current culture, so the decimal separator it
            // accepts follows the phone's locale.
            if (!decimal.TryParse(txtPrice.Text, out var price))
            {
                ShowToast("请输入默认单价");
                return;
            }

            if (Model == null)
            {
                // A new material must carry a picture; in edit mode the stored one is reused when
                // none is picked.
                if (uri == null)
                {
                    ShowToast("请选择图片");
                    return;
                }

                byte[] datas;
                //获取bitmap二进制
                using (var ms = new MemoryStream())
                {
                    // The bytes come from the bitmap on screen rather than the original file,
                    // re-encoded as JPEG at quality 50; because it was decoded with InSampleSize
                    // 4, a 4000×3000 photo uploads as 1000×750.
                    var bd = txtImage.Drawable as BitmapDrawable;
                    bd.Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, ms); //压缩
                    datas = ms.ToArray();
                }

                Loading.Show();
                // Names are taken from the visible captions; for the unit, Substring(2) removes
                // the two-character "元/" prefix, so "元/斤" is sent as "斤".
                materialService.AddMaterial(new AddMaterialInfo.Request()
                {
                    Material = new MaterialInfo
                    {
                        OrganizationId = Setting.User.OrganizationId,
                        MaterialTypeCode = typeCode,
                        MaterialTypeName = txtType.Text,
                        PurchaseModel = purchaseCode,
                        PurchaseModelName = txtPurchase.Text,
                        MaterialName = txtName.Text,
                        MaterialDefaultPrice = price,
                        MaterialDefaultMeasure = unitCode,
                        MaterialDefaultMeasureName = txtUnit.Text.Substring(2),
                        MaterialImg = new UploadImageInfo()
                        {
                            UploadMethod = "Base64",
                            ImageName = string.Format("{0}.jpg", System.Guid.NewGuid()),
                            ImageData = Convert.ToBase64String(datas)
                        }
                    }
                }, SaveCompleted);
            }
            else
            {
                //图片
                var img = new UploadImageInfo()
                {
                    UploadMethod = "Url",
                    ImageName = System.IO.Path.GetFileName(Model.MaterialImgUrl),
                    ImageUrl = Model.MaterialImgUrl,
                    ImageThumUrl = Model.MaterialImgThumUrl
                };
                // The default keeps the stored image by URL, named by the last segment of that
                // URL; a newly picked picture replaces it with base64 JPEG data under a fresh GUID
                // name.
                if (uri != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        var bd = txtImage.Drawable as BitmapDrawable;
                        bd.Bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, ms); //压缩
                        byte[] datas = ms.ToArray();
                        img.UploadMethod = "Base64";
                        img.ImageName = string.Format("{0}.jpg", System.Guid.NewGuid());
                        img.ImageData = Convert.ToBase64String(datas);
                    }
                }

                Loading.Show();
                // The Add and Update calls bind to different SaveCompleted overloads through their
                // callback types; both overloads finish the screen the same way.
                materialService.UpdateMaterial(new UpdateMaterialInfo.Request()
                {
                    Material = new MaterialInfo
                    {
                        OrganizationId = Model.OrganizationId,
                        MaterialId = Model.MaterialId,
                        MaterialTypeCode = typeCode,
                        MaterialTypeName = txtType.Text,
                        PurchaseModel = purchaseCode,
                        PurchaseModelName = txtPurchase.Text,
                        MaterialName = txtName.Text,
                        MaterialDefaultPrice = price,
                        MaterialDefaultMeasure = unitCode,
                        MaterialDefaultMeasureName = txtUnit.Text.Substring(2),
                        MaterialImg = img
                    }
                }, SaveCompleted);
            }
        }

        /// <summary>
        /// On failure the message is shown and the form stays open for another save; on success the
        /// saved record goes back to the caller as JSON.
        /// </summary>
        private void SaveCompleted(System.Exception e, AddMaterialInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message);
                return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc);
                return;
            }
            Intent intent = new Intent();
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            this.SetResult(Result.Ok, intent);
            Finish();

            FinishAnimation();
        }

        private void SaveCompleted(System.Exception e, UpdateMaterialInfo.Response response)
        {
            Loading.Hide();
            if (e != null)
            {
                ShowToast(e.Message);
                return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc);
                return;
            }
            Intent intent = new Intent();
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            this.SetResult(Result.Ok, intent);
            Finish();

            FinishAnimation();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled picker returns something other than Ok, which leaves every field as it
            // was.
            if (resultCode == Result.Ok)
            {
                string path;
                switch (requestCode)
                {
                    case 1:
                    case 2:
                        // Camera capture with EXTRA_OUTPUT may return no data intent or one with
                        // no Uri, so the pre-chosen outputUri is used. The gallery returns the content URI in
                        // data.Data.
                        uri = data?.Data ?? outputUri;
                        path = uri.ToPath();
                        // InSampleSize 4 decodes a quarter of each side, one sixteenth of the
                        // pixels, and that reduced bitmap is what SaveClick later compresses.
                        txtImage.SetBitmap(path, new BitmapFactory.Options() { InSampleSize = 4 });
                        break;
                    case 3://类型
                        // The picker's ParameterModel gives the key to store and the caption to
                        // show; the type and purchase cases copy them as is, while the unit case
                        // adds the "元/" prefix.
                        var t = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        typeCode = t.Key;
                        txtType.Text = t.Caption;
                        break;
                    case 4://单位
                        var u = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        unitCode = u.Key;
                        txtUnit.Text = string.Format("元/{0}", u.Caption);
                        break;
                    case 5://采购方式
                        var p = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        purchaseCode = p.Key;
                        txtPurchase.Text = p.Caption;
                        break;
                }
            }
        }

        //销毁方法
        protected override void OnDestroy()
        {
            base.OnDestroy();
            //这里做清理工作
            ClearCache();
            //对话框
            if (alertDialog != null)
            {
                alertDialog.Dismiss();
                alertDialog = null;
            }
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        private void ClearCache()
        {
            // Only the camera's target file is removed; a gallery pick points at the user's own
            // image, which is left in place.
            if (outputUri != null)
            {
                var file = outputUri.ToPath();
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// 图片点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageClick(object sender, System.EventArgs e)
        {
            if (alertDialog == null)
            {
                // The image folder is prepared before the camera target path inside it is built.
                Setting.CreateImageFolder();
                alertDialog = new AlertDialog.Builder(this)
                    .SetTitle("上传图片")
                    .SetMessage("请选择上传方式")
                    .SetNegativeButton("拍照", (object s, DialogClickEventArgs j) =>
                    {
                        // The same target file is reused for every capture on this screen, so a
                        // new photo overwrites the previous one and ClearCache has a single file
                        // to delete.
                        if (outputUri == null)
                        {
                            outputUri = Android.Net.Uri.FromFile(new IO.File(
                                System.IO.Path.Combine(Setting.GetImageFolder().Path, string.Format("MyPhoto_{0}.jpg", System.Guid.NewGuid())))
                            );
                        }
                        // EXTRA_OUTPUT makes the camera write the full image to outputUri, which
                        // OnActivityResult falls back to when no Uri comes back.
                        Intent intent = new Intent(MediaStore.ActionImageCapture);
                        intent.PutExtra(MediaStore.ExtraOutput, outputUri);
                        StartActivityForResult(intent, 1);
                    })
                    .SetPositiveButton("相册", (object s, DialogClickEventArgs j) =>
                     {
                         Intent intent = new Intent();
                         // Any image type from any content provider may be picked, and the result
                         // arrives as a content URI handled by case 2.
                         intent.SetType("image/*");
                         intent.SetAction(Intent.ActionGetContent);
                         StartActivityForResult(intent, 2);
                     })
                    .Create();
            }
            alertDialog.Show();
        }

        /// <summary>
        /// Resolves a document URI to a file path in two queries: the first column of the first
        /// query gives a document id whose part after the last colon is the media id, so "image:42"
        /// gives "42". The second query looks up that id's file path in the external images table.
        /// </summary>
        private string UriToPath(Android.Net.Uri uri)
        {
            string imageId = string.Empty;
            using (ICursor cursor = this.ContentResolver.Query(uri, null, null, null, null))
            {
                cursor.MoveToFirst();
                string document_id = cursor.GetString(0);
                imageId = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }

            string where = " _id =? ";
            string[] selectionArgs = { imageId };
            string[] projection = { MediaStore.Images.Media.InterfaceConsts.Data };

            string picPath = string.Empty;
            using (var cursor = this.ManagedQuery(MediaStore.Images.Media.ExternalContentUri, projection, where, selectionArgs, null))
            {
                // When the media query yields no cursor, the empty path is returned.
                if (cursor != null)
                {
                    int index = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    cursor.MoveToFirst();
                    picPath = cursor.GetString(index);
                }
            }
            return picPath;
        }


    }
}
