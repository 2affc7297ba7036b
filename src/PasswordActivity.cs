/*
 * Changes the signed-in user's password: three fields are checked locally, then
 * UserService.UpdatePassword is sent with Setting.User.UserCode and the three values. The loading
 * dialog stays up for the whole call, and on success the login screen is opened.
 */
using System;
using System.Web.Services.Discovery;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
	public class PasswordActivity : FrameActivity
    {
        private UserService userService = new UserService();

        private EditText txtOldPassword;

		private EditText txtPassword;

		private EditText txtConfirmPassword;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            SetContent (Resource.Layout.PasswordActivity);
			Caption = "修改密码";
			txtOldPassword = FindViewById<EditText> (Resource.Id.OldPassword);
			txtPassword = FindViewById<EditText> (Resource.Id.Password);
			txtConfirmPassword = FindViewById<EditText> (Resource.Id.ConfirmPassword);
			View btnLeft = FindViewById (Resource.Id.Back);
			btnLeft.Click += OnLeft;
			View btnSave = FindViewById (Resource.Id.Save);
			btnSave.Click += SaveClick;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure with a toast: old, new and confirm
		/// must be non-empty, then new and confirm must match exactly, case included.
		/// </summary>
		private void SaveClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty (txtOldPassword.Text)) {
                ShowToast ("请输入旧密码");
				return;
			}
			if (string.IsNullOrEmpty (txtPassword.Text)) {
                ShowToast ("请输入新密码");
				return;
			}
			if (string.IsNullOrEmpty (txtConfirmPassword.Text)) {
                ShowToast ("请输入确认密码");
				return;
			}
			if (txtPassword.Text != txtConfirmPassword.Text) {
                ShowToast ("两次输入的密码不一致");
				return;
			}
			// Shown before the call; SaveCompleted hides it on every path.
			this.Loading.Show();
            userService.UpdatePassword (new UpdatePasswordInfo.Request () { 
                UserCode = Setting.User.UserCode,
				OldPassword = txtOldPassword.Text,
				NewPassword = txtPassword.Text,
				ConPassword = txtConfirmPassword.Text
            }, SaveCompleted);
		}

		/// <summary>
		/// A transport error e is shown first; otherwise a ResultNum other than Success shows the
		/// server's ResultDesc.
		/// </summary>
		private void SaveCompleted(Exception e, UpdatePasswordInfo.Response response)
		{
            this.Loading.Hide();            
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
            this.ShowToast ("修改成功,请重新登录");
            // Opens the login screen without finishing this one.
            this.StartActivity(typeof(LoginActivity));
		}
    }
}
