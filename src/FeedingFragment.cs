/*
 * Collects a meal-supply report and hands it, as one ClaimInfo, to a follow-up screen chosen by
 * the supply mode. The report holds a date, a supply type and mode picked from JSON lists in the
 * app assets, a diner count, and three to six photos. Type and mode are picked in
 * ParameterActivity with request codes 1 and 2. Photos come from the camera (3) or a content
 * picker (4), and AddImage shrinks, compresses and Base64-encodes each one into the grid adapter.
 * The grid's list always ends with an upload placeholder: tapping the last cell opens the upload
 * dialog, and tapping any other cell asks to delete that photo.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Provider;
using Android.Graphics;
using Java.IO;
using Android.Net;

namespace Canteen.Droid
{
	public class FeedingFragment : FrameFragment
	{
		/// <summary>
		/// Starts as the current time and seeds the picker. txtDate stays empty until a date is
		/// picked, and NextClick checks only that text.
		/// </summary>
		DateTime date;
		TextView txtDate;
		TextView txtType;
		TextView txtMode;
		EditText txtNumber;
		GridView gridview;
		/// <summary>
		/// Asset contents are cached after the first read, so each picker screen gets the same JSON
		/// without reopening the file.
		/// </summary>
		string typeJson;
		string typeCode;
		string modeJson;
		string modeCode;
		AlertDialog uploadDialog;
		AlertDialog deleteDialog;
		int removePosition;
		/// <summary>
		/// Set on the first camera use and reused, so every capture writes the same file; AddImage
		/// decodes it right after each capture.
		/// </summary>
		Android.Net.Uri outputUri;
		MyAdapter adapter;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			date = DateTime.Now;
		}

		protected override void OnAttachToMain (MainActivity activity)
		{

		}

		protected override void InitializeComponent ()
		{
			SetContent (Resource.Layout.FeedingFragment);

			Caption = "供餐上报";

			var dateLayout = FindViewById (Resource.Id.DateLayout);
			dateLayout.Click += delegate {
				// DatePickerDialog counts months from 0, hence Month - 1. OnDateSet receives a
				// full DateTime back.
				new DatePickerDialog (this.Activity, OnDateSet, date.Year, date.Month - 1, date.Day).Show ();
			};

			txtDate = FindViewById<TextView> (Resource.Id.Date);

			var typeLayout = FindViewById (Resource.Id.TypeLayout);
			typeLayout.Click += TypeClick;

			txtType = FindViewById<TextView> (Resource.Id.Type);

			var modeLayout = FindViewById (Resource.Id.ModeLayout);
			modeLayout.Click += ModeClick;

			txtMode = FindViewById<TextView> (Resource.Id.Mode);

			var nextLayout = FindViewById (Resource.Id.NextLayout);
			nextLayout.Click += NextClick;

			txtNumber = FindViewById<EditText> (Resource.Id.Number);
			gridview = FindViewById<GridView> (Resource.Id.GridView);
			gridview.ItemClick += ItemClick;
            // The initial list holds only the placeholder cell, which is drawn from a drawable
            // resource rather than a bitmap.
            gridview.Adapter = adapter = new MyAdapter { Context = Activity, DataSource = new List<UploadImageInfo> { new UploadImageInfo { ResId=Resource.Drawable.CanteenUpload, } } };
        }

		public override void OnActivityResult (int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if ((int)resultCode == ActivityClosedResult) {
				switch (requestCode) {
				case 1:
					var type = JsonConvert.DeserializeObject<ParameterModel> (data.GetStringExtra ("Parameter"));
					typeCode = type.Key;
					txtType.Text = type.Caption;
					break;
				case 2:
					var mode = JsonConvert.DeserializeObject<ParameterModel> (data.GetStringExtra ("Parameter"));
					modeCode = mode.Key;
					txtMode.Text = mode.Caption;
					break;
				case 3:
					// The camera writes to the file named in ExtraOutput and returns no image
					// data, so the path comes from the field.
					AddImage (outputUri);
					break;
				case 4:
					// The picker returns the chosen image's URI in data.Data.
					AddImage (data.Data);
					break;
				}
			}
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			// Both dialogs are built on first use, so either may still be null.
			if (uploadDialog != null)
				uploadDialog.Dismiss ();
			if (deleteDialog != null)
				deleteDialog.Dismiss ();
		}

		void AddImage (Android.Net.Uri uri)
		{		
			Bitmap bitmap;
			byte[] bytes;
			using (var stream = new MemoryStream ()) {
				// InSampleSize 4 decodes at a quarter of the width and height, so a 4000x3000
				// photo becomes 1000x750. The result is then saved as JPEG at quality 50.
				bitmap = uri.ToPath ().Rotate (new BitmapFactory.Options { InSampleSize = 4 });
				bitmap.Compress (Bitmap.CompressFormat.Jpeg, 50, stream);
				bytes = stream.ToArray ();
			}

			// Inserting at index 0 keeps the placeholder last and puts the newest photo first. The
			// same bitmap is kept for display, and the Base64 text is kept for upload.
			adapter.DataSource.Insert (0, new UploadImageInfo  { 
				Bitmap = bitmap,
				UploadMethod = "Base64",
				ImageName = String.Format ("{0}.jpg", Guid.NewGuid ()),
				ImageData = Convert.ToBase64String (bytes) 
			});
			
			adapter.NotifyDataSetChanged ();
		}

		void ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The last cell is always the placeholder, so tapping it never reaches the delete
			// path.
			if (e.Position == adapter.Count - 1) {
				if (uploadDialog == null) {
					// The image folder is created before any camera file is named inside it.
					Setting.CreateImageFolder ();
                    uploadDialog = new AlertDialog.Builder(Activity)
                                    .SetTitle("上传图片")
									.SetMessage("请选择上传方式")
									.SetNegativeButton("拍照",(p,q)=>{
									 if (outputUri == null) {
										var file = new Java.IO.File (Setting.GetImageFolder (), String.Format ("MyPhoto_{0}.jpg", Guid.NewGuid ()));
										outputUri = Android.Net.Uri.FromFile (file);
									}											

									var takePhotoIntent = new Intent (MediaStore.ActionImageCapture);
									takePhotoIntent.PutExtra (MediaStore.ExtraOutput, outputUri);
									StartActivityForResult (takePhotoIntent, 3);

									})
									.SetPositiveButton("相册",(p,r)=>{
									 var intent = new Intent();
									 intent.SetType("image/*");
									 intent.SetAction(Intent.ActionGetContent);
									 StartActivityForResult(intent , 4); 
									})
									.Create();
				}
                    uploadDialog.Show();
                return;
            }

			// The position is stored in a field because deleteDialog is built once, and its
			// confirm handler reads this value when the tap happens.
			removePosition = e.Position;
			if (deleteDialog == null) {
                deleteDialog = new AlertDialog.Builder(Activity)
								.SetTitle("提示").SetMessage("确认删除吗？")
								.SetNegativeButton("确认",delegate{
										// Removes the cell stored in removePosition, which is
										// never the placeholder because a tap on the last cell
										// returns early.
										adapter.DataSource.RemoveAt (removePosition);
										adapter.NotifyDataSetChanged();
									})
								.SetPositiveButton("取消", delegate {})
								.Create();
			}
            deleteDialog.Show();
        }

		void OnDateSet (object sender, DatePickerDialog.DateSetEventArgs e)
		{
			date = e.Date;
			txtDate.Text = e.Date.ToString ("yyyy-MM-dd");
		}

		void TypeClick (object sender, EventArgs e)
		{
			// Read once, then reused on later taps; an asset that reads as empty is read again
			// next time.
			if (string.IsNullOrEmpty (typeJson)) {
				using (var stream = this.Activity.Assets.Open ("FeedingType.js")) {
					using (var reader = new System.IO.StreamReader (stream))
						typeJson = reader.ReadToEnd ();
				}
			}

			var intent = new Intent (Activity, typeof(ParameterActivity));
			intent.PutExtra ("Key", typeCode);
			intent.PutExtra ("Caption", "请选择供餐类型");
			intent.PutExtra ("Json", typeJson);
			StartActivityForResult (intent, 1);
			this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
		}

		void ModeClick (object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty (modeJson)) {
				using (var stream = this.Activity.Assets.Open ("CookbookMode.js")) {
					using (var reader = new System.IO.StreamReader (stream))
						modeJson = reader.ReadToEnd ();
				}
			}
			var intent = new Intent (Activity, typeof(ParameterActivity));
			intent.PutExtra ("Key", modeCode);
			intent.PutExtra ("Caption", "请选择供餐方式");
			intent.PutExtra ("Json", modeJson);
			StartActivityForResult (intent, 2);
			this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
		}

		void NextClick (object sender, EventArgs e)
		{
			try {
				if (string.IsNullOrEmpty (txtDate.Text)) {
					ShowToast ("请选择日期");
					return;
				}

				if (string.IsNullOrEmpty (typeCode)) {
					ShowToast ("请选择供餐类型");
					return;
				}

				if (string.IsNullOrEmpty (modeCode)) {
					ShowToast ("请选择供餐方式");
					return;
				}

				if (string.IsNullOrEmpty (txtNumber.Text)) {
					ShowToast ("请输入用餐人数");
					return;
				}

				// Count includes the placeholder: 4 cells means 3 photos, and 7 cells means 6
				// photos. This gives the 3 to 6 photo range.
				if (adapter.Count < 4) {
					ShowToast ("请至少上传3张图片");
					return;
				}

				if (adapter.Count > 7) {
					ShowToast ("至多上传6张图片");
					return;
				}

				Intent intent =null;
				// Only "Business" and "Carteen" have a follow-up screen. Any other code leaves
				// intent null and ends at the toast below.
				switch (modeCode) {
				case "Business":
					intent = new Intent (Activity, typeof(FeedingCompanyActivity));
					break;
				case "Carteen":
					intent = new Intent (Activity, typeof(FeedingCanteenActivity));
					break;
				}

				if (intent != null) {
					intent.PutExtra ("Mode", modeCode);
                    // Take(Count - 1) drops the trailing placeholder, so 5 cells send 4 photos. A
                    // date or count text that fails to parse throws and is shown by the catch
                    // below.
                    var model = new ClaimInfo
                    {
                        ClaimGuid = Guid.NewGuid().ToString(),
                        OrganizationId = Setting.User.OrganizationId,
                        FoodMethodCode = modeCode,
                        FoodMethodName = txtMode.Text,
                        FoodTypeCode = typeCode,
                        FoodTypeName = txtType.Text,
                        ClaimDate = DateTime.Parse(txtDate.Text),
                        PeopleQty = Convert.ToInt32(txtNumber.Text),
                        ClaimImg = this.adapter.DataSource.Take(adapter.Count - 1).ToList()
                    };
					intent.PutExtra("Model", JsonConvert.SerializeObject (model));

                    StartActivity (intent);
					this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
                }
                    else {
                    ShowToast("intent is null");
                }
            } catch (Exception ex) {
                ShowToast(ex.Message);
            }
        }

        class MyAdapter : BaseAdapter<UploadImageInfo>
        {
            public Activity Context { get; set; }

            public List<UploadImageInfo> DataSource { get; set; }

            #region implemented abstract members of BaseAdapter

            public override UploadImageInfo this [int position] {
                get{ return DataSource [position]; }
            }

            public override int Count {
                get{ return this.DataSource.Count; }
            }

            public override long GetItemId (int position)
            {
                return position;
            }

            public override View GetView (int position, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                if (convertView == null) {
                    convertView = Context.LayoutInflater.Inflate (Resource.Layout.FeedingFragmentItem, parent, false);
                    holder = new ViewHolder ();
                    holder.txtImage = convertView.FindViewById<ImageView> (Resource.Id.Image);				
                    convertView.Tag = holder;
                } else {
                    holder = (ViewHolder)convertView.Tag;
                }

                var item = this.DataSource [position];
                // The placeholder has a ResId and photos have a Bitmap, and the matching setter
                // overwrites whatever image a reused view held.
                if (item.ResId != 0)
                    holder.txtImage.SetImageResource (item.ResId);
                if (item.Bitmap != null)
                    holder.txtImage.SetImageBitmap (item.Bitmap);
                return convertView;
            }
            #endregion

            /// <summary>
            /// Derives from Java.Lang.Object because View.Tag holds only Java objects.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public ImageView txtImage;
            }
        }
    }
}
