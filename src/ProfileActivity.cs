/*
 * Edits the signed-in user's profile, prefilled from Setting.User, and saves it through
 * UserService.UpdateProfile. A new avatar comes from the camera (request 1, written to outputUri1)
 * or the gallery (request 2) and is cropped (request 3) into outputUri2. Once uri points at that
 * file, SaveClick uploads it as Base64; otherwise the current image URL is sent back. Gender is
 * picked in ParameterActivity (request 4). While Setting.User.FinishProfile is 0 the screen cannot
 * be left by Left or back, and the temporary image files are deleted in OnDestroy.
 */
using System;
using System.Web.Services.Discovery;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Newtonsoft.Json;
using Environment = System.Environment;
using Uri = Android.Net.Uri;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
	public class ProfileActivity : FrameActivity
    {

        public UserService userService = new UserService();

        private AlertDialog alertDialog;

		/// <summary>
		/// Camera capture file; made on the first shot, reused for later shots and deleted in
		/// OnDestroy.
		/// </summary>
		private Uri outputUri1;
		
		/// <summary>
		/// Crop output file; a new one is made for each crop after the old file is deleted.
		/// </summary>
		private Uri outputUri2;
		
		/// <summary>
		/// Non-null only after a crop finished with Ok; SaveClick then uploads this file.
		/// </summary>
		private Uri uri;

        private ImageView txtAvatar;

        private EditText txtName;

        private TextView txtGender;

        private EditText txtTel;

        private EditText txtMobile;

        private EditText txtEmail;

        private string FirstLoad; 

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            SetContent (Resource.Layout.ProfileActivity);
            this.FirstLoad = this.Intent.GetStringExtra ("FirstLoad") ?? "0";
            this.Caption = "个人信息";
            this.txtAvatar = FindViewById<ImageView> (Resource.Id.Avatar);
            this.txtAvatar.Click += AvatarClick;
            this.txtName = FindViewById<EditText> (Resource.Id.Name);
            this.txtGender = FindViewById<TextView> (Resource.Id.Gender);
            this.txtTel = FindViewById<EditText> (Resource.Id.Tel);
            this.txtMobile = FindViewById<EditText> (Resource.Id.Mobile);
            this.txtEmail = FindViewById<EditText> (Resource.Id.Email);
            View btnGender = FindViewById (Resource.Id.GenderView);
            btnGender.Click += GenderClick;
            View btnSchool = FindViewById (Resource.Id.School);
            // The School row that opens this is hidden by ApplyLayout unless the role allows it.
            btnSchool.Click += (sender, e) =>
            {
                this.StartActivity(typeof(SchoolActivity));
                this.OverridePendingTransition(Resource.Animator.SlideInRight, Resource.Animator.FadeIn);
            };
            View btnPassword = FindViewById (Resource.Id.PasswordView);
            btnPassword.Click += (sender, e) =>
            {
                this.StartActivity(typeof(PasswordActivity));
                this.OverridePendingTransition(Resource.Animator.SlideInRight, Resource.Animator.FadeIn);
            };
            View btnLogoff = FindViewById (Resource.Id.Logoff);
            btnLogoff.Click += LogoffClick;
            View btnLeft = FindViewById (Resource.Id.Back);
            btnLeft.Click += this.OnLeft;
            View btnSave = FindViewById (Resource.Id.Save);
            btnSave.Click += SaveClick;
            // The gender text is shown here, while its code stays in Setting.User.GenderCode,
            // which SaveClick sends.
            this.txtName.Text = Setting.User.UserName;
            this.txtTel.Text = Setting.User.UserTel;
            this.txtMobile.Text = Setting.User.UserMobile;
            this.txtEmail.Text = Setting.User.UserEmail;
            this.txtGender.Text = Setting.User.GenderName;

            // An absolute image URL is loaded by ImageLoader; anything else shows a built-in
            // picture chosen by gender code, where "F" gives one image and any other code the
            // other.
            if (System.Uri.IsWellFormedUriString(Setting.User.UserImgUrl, UriKind.Absolute))
            {
                ImageLoader.Instance.DisplayImage(Setting.User.UserImgUrl, this.txtAvatar);
            }
            else
            {
                this.txtAvatar.SetImageResource(Setting.User.GenderCode.Equals ("F") ? Resource.Drawable.girl : Resource.Drawable.boy);
            }
		}

        /// <summary>
        /// Runs on every resume, so the School row follows Setting.User.RoleCode each time the
        /// screen returns to the front.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            this.ApplyLayout();
        }

        private void ApplyLayout()
        {
            // Hidden first, so only the two roles School and Teacher end up showing it.
            this.FindViewById(Resource.Id.School).Visibility = ViewStates.Gone;
            if (Setting.User.RoleCode.Equals ("School") || Setting.User.RoleCode.Equals ("Teacher")) 
            {
                this.FindViewById(Resource.Id.School).Visibility = ViewStates.Visible;
            }
        }

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if (resultCode == Result.Ok) {
				switch (requestCode) {
                    // Camera and gallery results both lead to a crop: 1:1 aspect with a 200 by 200
                    // output written to a fresh outputUri2, started as request 3.
                    case 1:
                    case 2:
                        // Deletes the previous crop file before a new output path is chosen, so
                        // only one crop is kept at a time; a deleted crop is no avatar to send.
                        this.ClearCache();
                        this.uri = null;
                        this.outputUri2 = this.GetOutputUri();
                        Intent cropIntent = new Intent("com.android.camera.action.CROP");
                        // The camera returns no Uri when it wrote to ExtraOutput, so in that case
                        // the capture file outputUri1 is cropped.
                        cropIntent.SetDataAndType(data?.Data ?? outputUri1, "image/*");
                        cropIntent.PutExtra("crop", "true");
                        cropIntent.PutExtra("aspectX", 1);
                        cropIntent.PutExtra("aspectY", 1);
                        cropIntent.PutExtra("outputX", 200);
                        cropIntent.PutExtra("outputY", 200);
                        cropIntent.PutExtra("scale", true);
                        cropIntent.PutExtra(MediaStore.ExtraOutput, outputUri2);
					    // Request 3 sends the cropped result back into case 3 below.
					    this.StartActivityForResult(cropIntent, 3);
                        break;
                    case 3:                        
                        // Marks the crop file as the avatar to upload and shows it as the preview.
                        this.txtAvatar.SetImageURI(this.uri = this.outputUri2);
                        break;
                    case 4:
                        // ParameterActivity returns JSON under "Parameter"; its Key is written to
                        // Setting.User.GenderCode at once, before any save, and its Caption is
                        // shown.
                        var parameter = JsonConvert.DeserializeObject<ParameterModel>(data.GetStringExtra("Parameter"));
                        Setting.User.GenderCode = parameter.Key;
                        this.txtGender.Text = parameter.Caption;
                        break;
                    default:
                        break;
				}
			}
			// Any cancelled child activity, including an aborted crop, sets Canceled as this
			// screen's result and leaves the screen as it is.
			if (resultCode == Result.Canceled) {
                SetResult(Result.Canceled, data);
			}
		}
		/// <summary>
		/// Deletes the camera file and, through ClearCache, the crop file, so neither stays in the
		/// image folder after the screen closes.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (this.outputUri1 != null) {
                if (System.IO.File.Exists(this.outputUri1.ToPath())) {
                    System.IO.File.Delete(this.outputUri1.ToPath());
                }
			}
            ClearCache();
		}

        private void ClearCache()
        {
            if (this.outputUri2 != null) {
                if (System.IO.File.Exists(this.outputUri2.ToPath())) {
                    System.IO.File.Delete(this.outputUri2.ToPath());
                }
            }
        }

		private void AvatarClick(object sender, EventArgs e)
		{
			// The choice dialog is built once and reused; its negative button starts the camera as
			// request 1 and its positive button the image content picker as request 2.
			if (alertDialog == null) {
                alertDialog = new AlertDialog.Builder(this).SetTitle("上传图片").SetMessage("请选择上传方式").SetNegativeButton ("拍照", delegate {
					if (this.outputUri1 == null) {
                        this.outputUri1 = GetOutputUri();
					}
                    Intent cameraIntent = new Intent (MediaStore.ActionImageCapture);
					// Every shot writes to this same file, so a new photo replaces the previous
					// one.
					cameraIntent.PutExtra (MediaStore.ExtraOutput, this.outputUri1);
					StartActivityForResult (cameraIntent, 1);
				}).SetPositiveButton ("相册", delegate {
                    Intent albumIntent = new Intent (Intent.ActionGetContent);
					albumIntent.SetType ("image/*");
                    StartActivityForResult (albumIntent, 2);
                }).Create ();
			} 
			alertDialog.Show ();
		}

		private void GenderClick(object sender, EventArgs e)
		{
			var intent = new Intent (this, typeof(ParameterActivity));
			intent.PutExtra ("Name", "Gender");
			// The current code is passed as Key so the picker knows the present choice; the result
			// comes back as request 4.
			intent.PutExtra ("Key", Setting.User.GenderCode);
			intent.PutExtra ("Caption", "请选择性别");
			this.StartActivityForResult (intent, 4);
            this.OverridePendingTransition(Resource.Animator.SlideInRight, Resource.Animator.FadeIn);
        }

		private void LogoffClick(object sender, EventArgs e)
		{			
			// Setting.Exit runs with the current user before the login screen opens; this screen
			// is not finished.
			Setting.Exit (Setting.User);
            this.StartActivityForResult (typeof(LoginActivity), 1);
		}

		/// <summary>
		/// Validation stops at the first failure: name, then mobile, which must be non-empty and
		/// pass Regular.Mobile; Tel and Email are not checked.
		/// </summary>
		private void SaveClick(object sender, EventArgs e)
		{
            if (string.IsNullOrEmpty (txtName.Text)) {
				ShowToast ("请输入姓名");
				return;
			}
			if (string.IsNullOrEmpty (txtMobile.Text)) {
                ShowToast ("请输入手机号码");
                return;
            }else if(!Regular.Mobile (this.txtMobile.Text)){
                ShowToast ("手机号码格式不正确");
                return;
            }
            // By default the image part repeats the current avatar by URL, name and thumbnail;
            // ImageName is the last path segment, so a URL ending in /img/a.jpg gives a.jpg.
            UploadImageInfo image = new UploadImageInfo ();
            image.UploadMethod = "Url";
            image.ImageName = System.IO.Path.GetFileName (Setting.User.UserImgUrl);
            image.ImageUrl = Setting.User.UserImgUrl;
            image.ImageThumUrl = Setting.User.UserImgThumUrl;            
            // After a crop the file bytes are sent as Base64 under a new GUID name ending in .jpg,
            // replacing the URL form.
            if (this.uri != null) {
                image.UploadMethod = "Base64";
                image.ImageName = string.Format ("{0}.jpg", Guid.NewGuid ());
                image.ImageData = Convert.ToBase64String (System.IO.File.ReadAllBytes (this.uri.ToPath ()));
            }
            this.Loading.Show();            
            userService.UpdateProfile (new UpdateProfileInfo.Request () { 
                OrganizationId = Setting.User.OrganizationId,
                GenderCode = Setting.User.GenderCode,
                UserName = txtName.Text,
                UserTel = txtTel.Text,
                UserMobile = txtMobile.Text,
                UserEmail = txtEmail.Text,
                UserImg = image,
            }, SaveCompleted);
		}

        private void SaveCompleted(Exception e, UpdateProfileInfo.Response response)
        {
            this.Loading.Hide ();
            if (e != null)
            {
                this.ShowToast (e.Message);
                return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                this.ShowToast (response.Result.ResultDesc);
                return;
            }
            // Only a successful reply commits the returned user to Setting and closes with Ok; an
            // error or failed result leaves the screen open after a toast.
            Setting.Commit (response.User);
            SetResult (Result.Ok);
            Finish ();
            this.FinishAnimation ();
        }

        protected override void OnLeft (object sender, EventArgs e)
        {
            // Leaving is refused with a toast while the profile is unfinished; the back press
            // below applies the same rule.
            if (Setting.User.FinishProfile == 0) {
                ShowToast ("请完善个人信息");
                return;
            }
            base.OnLeft (sender, e);
        }

        public override void OnBackPressed ()
        {
            if (Setting.User.FinishProfile == 0) {
                ShowToast ("请完善个人信息");
                return;
            }
            base.OnBackPressed ();
        }

        /// <summary>
        /// Makes sure the image folder exists and returns a file Uri with a new GUID .jpg name, so
        /// each call gives a new path.
        /// </summary>
        public Uri GetOutputUri()
        {
            Setting.CreateImageFolder();
            return Uri.FromFile(new Java.IO.File(Setting.GetImageFolder(), string.Format("{0}.jpg", Guid.NewGuid())));
        }
    }
}
