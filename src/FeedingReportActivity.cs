/*
 * Runs the meal-supply report form: the user picks a date, a meal type and a supply mode, enters a
 * diner count and attaches photos, then continues to a mode-specific screen. The photo grid's list
 * always ends with an add tile, so image counts are the adapter count minus one. Request codes tie
 * outgoing intents to OnActivityResult: 1 is type, 2 is mode, 3 is camera, 4 is album and 5 is the
 * next screen. When a serialized ClaimInfo arrives under "Model", the form is prefilled for
 * editing. NextClick validates the form, builds or updates the model and passes it on as JSON.
 */
namespace Canteen.Droid
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;

	using Android.App;
	using Android.Content;
	using Android.Graphics;
	using Android.OS;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using Android.Widget;

	using Com.Nostra13.Universalimageloader.Core;
	using Com.Nostra13.Universalimageloader.Core.Display;
	using Com.Nostra13.Universalimageloader.Core.Listener;

    using Java.Net;
    using Java.Util;

    using Newtonsoft.Json;

	[Activity(WindowSoftInputMode = SoftInput.StateHidden)]
	public class FeedingReportActivity : FrameActivity
	{
		/// <summary>
		/// Shows the chosen date as yyyy-MM-dd; photo checks and model parsing read this text
		/// rather than the date field.
		/// </summary>
		private TextView txtDate;
        private TextView txtType;

        private TextView txtMode;

        private EditText txtNumber;

        private GridView gridview;

        /// <summary>
        /// Key returned by the parameter picker for request code 1, sent back to it as the
        /// preselected "Key".
        /// </summary>
        private string typeCode;

        /// <summary>
        /// Key returned for request code 2; NextClick uses "Business" or "Carteen" to choose the
        /// next activity.
        /// </summary>
        private string modeCode;

        private AlertDialog uploadDialog;

        private AlertDialog deleteDialog;

        /// <summary>
        /// Set just before the shared delete dialog is shown, because that dialog is built once and
        /// its confirm handler reads this field to know which item to remove.
        /// </summary>
        private int deletePosition;

        /// <summary>
        /// Target file for the camera capture; the request code 3 handler reads the photo from this
        /// field, not from the returned intent.
        /// </summary>
        private Android.Net.Uri outputUri;

        private MyAdapter adapter;

        /// <summary>
        /// True only when the form was opened with a model to edit; it skips the 15-day and
        /// future-date checks.
        /// </summary>
        private bool isUpdate;

        /// <summary>
        /// Normalized to an empty string in OnCreate, so the Equals call in NextClick never runs on
        /// null.
        /// </summary>
        private string ActionType;

        public ClaimInfo Model { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.FeedingReport);

            Caption = "供餐上报";

            var txtCalendarSelect = FindViewById(Resource.Id.txtCalendarSelect);
            
            txtCalendarSelect.Click += delegate(object sender, EventArgs e)
            {
                // DateTime months run from 1 to 12 and the Android picker counts from 0, hence the
                // minus one.
                new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day).Show();
            };

            this.txtDate = this.FindViewById<TextView>(Resource.Id.txtDate);

            var txtTypeSelect = FindViewById(Resource.Id.txtTypeSelect);
            
            txtTypeSelect.Click += this.TypeClick;

            this.txtType = this.FindViewById<TextView>(Resource.Id.txtType);

            var txtModeSelect = FindViewById(Resource.Id.txtModeSelect);

            txtModeSelect.Click += this.ModeClick;

            this.txtMode = this.FindViewById<TextView>(Resource.Id.txtMode);
            
            var txtNext = this.FindViewById(Resource.Id.txtNext);

            txtNext.Click += this.NextClick;

            this.txtNumber = this.FindViewById<EditText>(Resource.Id.txtNumber);
            
            this.gridview = this.FindViewById<GridView>(Resource.Id.gridview);
            this.gridview.ItemClick += ItemClick;
            // The list starts with only the add tile; images are always inserted before it, so it
            // stays last.
            this.gridview.Adapter = this.adapter = new MyAdapter()
            {
                Context = this,
                DataSource = new List<UploadImageInfo>() 
                { 
                    new UploadImageInfo(){ ResId = Resource.Drawable.ic_media_add }
                }
            };

            var data = Intent.GetStringExtra("Model");
            if (!string.IsNullOrEmpty(data))
            {
                // Edit mode: fills every field from the model and puts its existing server images
                // ahead of the add tile, marked with upload method "Url".
                this.Model = JsonConvert.DeserializeObject<ClaimInfo>(data);
                this.txtDate.Text = this.Model.ClaimDate.ToString("yyyy-MM-dd");
                this.typeCode = this.Model.FoodTypeCode;
                this.txtType.Text = this.Model.FoodTypeName;
                this.modeCode = this.Model.FoodMethodCode;
                this.txtMode.Text = this.Model.FoodMethodName;
                this.txtNumber.Text = this.Model.PeopleQty.ToString();
                this.adapter.DataSource.InsertRange(
                    0, 
                    this.Model.Images.Select(m => new UploadImageInfo() 
                        { UploadMethod = "Url", ImageName = System.IO.Path.GetFileName(m.ImageUrl), ImageUrl = m.ImageUrl, ImageThumUrl = m.ImageThumUrl }));
                this.isUpdate = true;
            }
            else
            {
                var str = Intent.GetStringExtra("Date");
                if (!string.IsNullOrEmpty(str))
                {
                    // The date field seeds the picker; the text is shown as passed, so photo-date
                    // checks match only if it is already in yyyy-MM-dd form.
                    this.date = Convert.ToDateTime(str);
                    this.txtDate.Text = str;
                }
                this.isUpdate = false;
            }

            this.ActionType = Intent.GetStringExtra("ActionType");
            if (string.IsNullOrEmpty(this.ActionType))
            {
                this.ActionType = "";
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results are ignored, which leaves every field unchanged.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 1:
                        {
                            // The picker answers with a JSON ParameterModel under "Parameter"; its
                            // Key is stored and its Caption is shown.
                            var parameter = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                            this.typeCode = parameter.Key;
                            this.txtType.Text = parameter.Caption;
                        }
                        break;
                    case 2:
                        {
                            var parameter = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                            this.modeCode = parameter.Key;
                            this.txtMode.Text = parameter.Caption;
                        }
                        break;
                    case 3:

                        {
                            // Photos can only be checked against a date, so one must be chosen
                            // first.
                            if (txtDate.Text.Equals(""))
                            {
                                ShowToast("请先选择供餐日期");
                            }
                            else
                            {
                                var fileInfo = new FileInfo(this.outputUri.ToPath());

                                // The file's creation day, formatted yyyy-MM-dd, must equal the
                                // text of the date field; for example a photo created on a
                                // different day from the one shown is rejected with a toast.
                                if (txtDate.Text.Equals(fileInfo.CreationTime.ToString("yyyy-MM-dd")))
                                {
                                    AddImage(this.outputUri);
                                }
                                else
                                {
                                    ShowToast("照片拍摄日期必须与供餐日期一致");
                                }
                            }
                        }
                        break;
                    case 4:
                        {
                            if (txtDate.Text.Equals(""))
                            {
                                ShowToast("请先选择供餐日期");
                            }
                            else
                            {
                                var fileInfo = new FileInfo(data.Data.ToPath());

                                if (txtDate.Text.Equals(fileInfo.CreationTime.ToString("yyyy-MM-dd")))
                                {
                                    AddImage(data.Data);
                                }
                                else
                                {
                                    ShowToast("照片拍摄日期必须与供餐日期一致");
                                }
                            }
                        }
                        break;
                    case 5:
                        // Forwards the next screen's successful result to this activity's caller
                        // and closes the form.
                        SetResult(Result.Ok, data);
                        Finish();
                        break;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            
            // Dismisses the lazily created dialogs so none outlives the activity.
            if (this.uploadDialog != null)
            {
                this.uploadDialog.Dismiss();
            }

            if (this.deleteDialog != null)
            {
                this.deleteDialog.Dismiss();
            }
        }

        private void AddImage(Android.Net.Uri uri)
        {
            var path = uri.ToPath();
            // A sample size of 4 decodes the bitmap at a quarter of its width and height, one
            // sixteenth of the pixels.
            var options = new BitmapFactory.Options { InSampleSize = 4 };

            // Inserted at position 0, ahead of the add tile and of earlier images, so the newest
            // photo appears first.
            this.adapter.DataSource.Insert(0, new UploadImageInfo() { Path = path, Bitmap = path.Rotate(options) });
            this.adapter.NotifyDataSetChanged();
        }

        private class MyAdapter : BaseAdapter<UploadImageInfo>
        {
            private DisplayImageOptions options;

            /// <summary>
            /// Shared by every cell that loads a URL through the image loader.
            /// </summary>
            private IImageLoadingListener animateFirstListener = new MyImageLoadingListener();

            public MyAdapter()
            {
                this.options = new DisplayImageOptions.Builder()
                    .CacheOnDisc(true)
                    .Build();
            }

            public Activity Context { get; set; }

            public List<UploadImageInfo> DataSource { get; set; }

            public override UploadImageInfo this[int position]
            {
                get { return this.DataSource[position]; }
            }

            public override int Count
            {
                get { return this.DataSource.Count; }
            }

            /// <summary>
            /// Positions serve as ids, so ids shift whenever an item is inserted or removed.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                // A recycled cell keeps its ViewHolder in Tag, which saves a fresh inflate and
                // lookup per row.
                if (convertView == null)
                {
                    convertView = this.Context.LayoutInflater.Inflate(Resource.Layout.InformationImageItem, parent, false);
                    holder = new ViewHolder();

                    holder.txtImage = convertView.FindViewById<ImageView>(Resource.Id.txtImage);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }

                var item = this.DataSource[position];
                // Sources are applied in order: a resource id for the add tile, a local bitmap for
                // a new photo, and a thumbnail URL for an existing server image.
                if (item.ResId != 0)
                {
                    holder.txtImage.SetImageResource(item.ResId);
                }

                if (item.Bitmap != null)
                {
                    holder.txtImage.SetImageBitmap(item.Bitmap);
                }

                // Only absolute, well-formed URLs are handed to the image loader; local photos
                // carry no URL and skip this step.
                if (Uri.IsWellFormedUriString(item.ImageThumUrl, UriKind.Absolute))
                {
                    ImageLoader.Instance.DisplayImage(item.ImageThumUrl, holder.txtImage, this.options, this.animateFirstListener);
                }
                return convertView;
            }

            private class ViewHolder : Java.Lang.Object
            {
                public ImageView txtImage;
            }
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The last position is always the add tile; any other position is an image that can be
            // deleted.
            if (e.Position == this.adapter.Count - 1)
            {
                if (this.uploadDialog == null)
                {
                    // The image folder is created only while the upload dialog is first built,
                    // before any capture can write into it.
                    Setting.CreateImageFolder();

                    this.uploadDialog = new Android.App.AlertDialog.Builder(this)
                    .SetTitle("上传图片")
                    .SetMessage("请选择上传方式")
                    .SetNegativeButton(
                        "拍照", 
                        new EventHandler<DialogClickEventArgs>(delegate
                        {
                            // A GUID in each file name stops a new capture from overwriting an
                            // earlier one.
                            this.outputUri = Android.Net.Uri.FromFile(
                                new Java.IO.File(Setting.GetImageFolder(), string.Format("MyPhoto_{0}.jpg", Guid.NewGuid())));

                            var intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, this.outputUri);
                            StartActivityForResult(intent, 3);
                        }))
                    .SetPositiveButton(
                        "相册",
                        new EventHandler<DialogClickEventArgs>(delegate
                        {
                            Intent albumIntent = new Intent();
                            albumIntent.SetType("image/*");
                            albumIntent.SetAction(Intent.ActionGetContent);
                            // Picks any image through the content chooser; the request code 4
                            // handler reads the returned Data URI.
                            StartActivityForResult(albumIntent, 4);
                        }))
                    .Create();
                }

                this.uploadDialog.Show();
            }
            else
            {
                if (this.deleteDialog == null)
                {
                    this.deleteDialog = new Android.App.AlertDialog.Builder(this)
                    .SetTitle("提示")
                    .SetMessage("确认删除吗？")
                    .SetNegativeButton(
                        "确认",
                        delegate
                        {
                            this.adapter.DataSource.RemoveAt(this.deletePosition);
                            this.adapter.NotifyDataSetChanged();
                        })
                    .SetPositiveButton("取消", delegate { })
                    .Create();
                }

                // Recorded on each tap, since the cached dialog's handler has no other way to get
                // the position.
                this.deletePosition = e.Position;
                this.deleteDialog.Show();
            }
        }

        /// <summary>
        /// Starts at the current time and is replaced by the incoming "Date" extra or by the
        /// picker.
        /// </summary>
        private DateTime date = DateTime.Now;

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            this.date = e.Date;

            // When the day changes and images exist, photos checked against the old day are no
            // longer valid and are cleared.
            if (!this.txtDate.Text.Equals(e.Date.ToString("yyyy-MM-dd")) && this.adapter.Count > 1)
            {
                // Removes from index Count minus two down to 0, sparing the trailing add tile;
                // with Count 4 it removes items 2, 1 and 0 in that order, so no index shifts under
                // the loop.
                for (var i = this.adapter.Count - 2; i >= 0; i--)
                {
                    this.adapter.DataSource.RemoveAt(i);
                }

                this.adapter.NotifyDataSetChanged();
            }

            this.txtDate.Text = e.Date.ToString("yyyy-MM-dd");
        }

        private void TypeClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "FeedingType");
            // Passes the current key so the picker can show the existing selection.
            intent.PutExtra("Key", this.typeCode);
            intent.PutExtra("Caption", "请选择供餐类型");
            this.StartActivityForResult(intent, 1);
            OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        private void ModeClick(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(ParameterActivity));
            intent.PutExtra("Name", "CookbookMode");
            intent.PutExtra("Key", this.modeCode);
            intent.PutExtra("Caption", "请选择供餐方式");
            this.StartActivityForResult(intent, 2);
            OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        private void NextClick(object sender, EventArgs e)
        {
            // In "View" mode every check is skipped and the form goes straight to the next screen.
            if (!this.ActionType.Equals("View"))
            {
                if (string.IsNullOrEmpty(this.txtDate.Text))
                {
                    ShowToast("请选择日期");
                    return;
                }

                if (!this.isUpdate)
                {
                    var claimDate = Convert.ToDateTime(this.txtDate.Text);
                    // Taking today as day 20 of a month, day 5 passes and day 4 is rejected,
                    // because the limit is today minus fifteen days.
                    if (claimDate < DateTime.Today.AddDays(-15))
                    {
                        ShowToast("供餐日期不能早于15天。");
                        return;
                    }
                }

                // The parsed date is midnight, so today passes against DateTime.Now and any later
                // day fails.
                if (!this.isUpdate && Convert.ToDateTime(this.txtDate.Text) > DateTime.Now)
                {
                    ShowToast("供餐日期大于当前日期。");
                    return;
                }

                if (string.IsNullOrEmpty(this.typeCode))
                {
                    ShowToast("请选择供餐类型");
                    return;
                }

                if (string.IsNullOrEmpty(this.modeCode))
                {
                    ShowToast("请选择供餐方式");
                    return;
                }

                if (string.IsNullOrEmpty(this.txtNumber.Text))
                {
                    ShowToast("请输入用餐人数");
                    return;
                }

                // Text that is not a whole number, and zero or negative diners, are rejected.
                if (!int.TryParse(this.txtNumber.Text, out var diners) || diners < 1)
                {
                    ShowToast("请正确输入用餐人数");
                    return;
                }

                // The count includes the add tile, so 3 means two photos; the accepted range is 3
                // to 7, that is 2 to 6 photos.
                if (this.adapter.Count < 3)
                {
                    ShowToast("请至少上传2张图片");
                    return;
                }

                if (this.adapter.Count > 7)
                {
                    ShowToast("至多上传6张图片");
                    return;
                }
            }

            Intent intent = null;
            // Any other mode code, null included, leaves the intent null, and then a tap on next
            // does nothing.
            switch (this.modeCode)
            {
                case "Business":
                    intent = new Intent(this, typeof(FeedingCompanyActivity));
                    break;
                case "Carteen":
                    intent = new Intent(this, typeof(FeedingCanteenActivity));
                    break;
            }

            if (intent != null)
            {
                intent.PutExtra("Mode", this.modeCode);
                intent.PutExtra("ActionType", this.ActionType);

                // First continuation from a new report; the model is then kept, so a later tap
                // updates the same ClaimGuid instead of creating a new one.
                if (this.Model == null)
                {
                    this.Model = new ClaimInfo()
                    {
                        ClaimGuid = Guid.NewGuid().ToString(),
                        OrganizationId = Setting.User.OrganizationId,
                        FoodMethodCode = this.modeCode,
                        FoodMethodName = this.txtMode.Text,
                        FoodTypeCode = this.typeCode,
                        FoodTypeName = this.txtType.Text,
                        ClaimDate = DateTime.Parse(this.txtDate.Text),
                        ClaimEndDate = DateTime.Parse(this.txtDate.Text),
                        PeopleQty = Convert.ToInt32(this.txtNumber.Text),
                        ClaimImg = this.adapter.DataSource.Take(this.adapter.Count - 1).ToList(),
                        IpAddress = this.GetIpAddress(),
                        Longitude = Setting.Location.content.point.x,
                        Latitude = Setting.Location.content.point.y,
                    };
                }
                else
                {
                    // Editor carries isUpdate, which is false when the model was created here by
                    // an earlier tap.
                    intent.PutExtra("Editor", this.isUpdate);
                    intent.PutExtra("Id", this.Model.ClaimId);
                    this.Model.OrganizationId = Setting.User.OrganizationId;
                    this.Model.FoodMethodCode = this.modeCode;
                    this.Model.FoodMethodName = this.txtMode.Text;
                    this.Model.FoodTypeCode = this.typeCode;
                    this.Model.FoodTypeName = this.txtType.Text;
                    this.Model.ClaimDate = DateTime.Parse(this.txtDate.Text);
                    this.Model.ClaimEndDate = DateTime.Parse(this.txtDate.Text);
                    this.Model.PeopleQty = Convert.ToInt32(this.txtNumber.Text);
                    this.Model.ClaimImg = this.adapter.DataSource.Take(this.adapter.Count - 1).ToList();
                    this.Model.IpAddress = this.GetIpAddress();
                    this.Model.Longitude = Setting.Location.content.point.x;
                    this.Model.Latitude = Setting.Location.content.point.y;
                }

                // Reset to 0 on every continuation, before the model is serialized for the next
                // screen.
                this.Model.Confirm = 0;
                intent.PutExtra("Model", JsonConvert.SerializeObject(this.Model));

                // Request code 5: a successful result from the next screen closes this form too.
                this.StartActivityForResult(intent, 5);
                OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
            }
        }

        /// <summary>
        /// Walks every address of every network interface and keeps the last one that is not
        /// loopback, has exactly three dots and does not start with 192., 127., 10. or 172.; an
        /// IPv6 address has no dots and is skipped. Returns an empty string if none matches or if
        /// enumeration throws.
        /// </summary>
        private string GetIpAddress()
        {
            try
            {
                String ret = "";
                String ip = "";

                var interfaces = NetworkInterface.NetworkInterfaces;
                while (interfaces.HasMoreElements)
                {
                    NetworkInterface nif = (NetworkInterface)interfaces.NextElement();

                    var ipAddress = nif.InetAddresses;
                    while (ipAddress.HasMoreElements)
                    {
                        InetAddress address = (InetAddress)ipAddress.NextElement();

                        if (!address.IsLoopbackAddress)
                        {
                            Console.WriteLine(address.ToString());
                            ip = address.HostAddress;

                            if (!string.IsNullOrEmpty(ip))
                            {
                                if (ip.Length - ip.Replace(".", "").Length == 3
                                    && !ip.StartsWith("192.")
                                    && !ip.StartsWith("127.")
                                    && !ip.StartsWith("10.")
                                    && !ip.StartsWith("172."))
                                {
                                    ret = ip;
                                }
                            }
                        }
                    }
                }

                return ret;
            }
            catch (Exception e)
            {
                Log.Error("GetIpAddress", e.Message);
            }


            return "";
        }
    }
}
