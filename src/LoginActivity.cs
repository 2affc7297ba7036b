/*
 * Sign-in screen and app launcher. It checks that account and password are filled, then shows the
 * loading indicator and hands both to UserService.VerifyLogin. The callback, LoginCompleted,
 * either toasts the error or saves the user through Setting.Commit and moves on to MainActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid
{
    /// <summary>
    /// Launcher entry; the soft keyboard stays hidden when the screen opens.
    /// </summary>
    [Activity(MainLauncher = true, WindowSoftInputMode = SoftInput.StateHidden)]
    public class LoginActivity : BaseActivity
    {
        private UserService userService = new UserService();

        private EditText txtAccount;

        private EditText txtPassword;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Login);
            txtAccount = FindViewById<EditText>(Resource.Id.txtAccount);
            txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);
            FindViewById(Resource.Id.btnLogin).Click += LoginClick;
        }

        /// <summary>
        /// Back leaves the app: the screens under the login need a signed-in user.
        /// </summary>
        public override void OnBackPressed()
        {
            FinishAffinity();
        }

        private void LoginClick(object sender, EventArgs e)
        {
            // The checks stop at the first empty field, so only one toast shows, and nothing
            // reaches the service until both fields are filled.
            if (string.IsNullOrEmpty(txtAccount.Text))
            {
                ShowToast("请输入账号");
                return;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                ShowToast("请输入密码");
                return;
            }
            // LoginCompleted hides this again on every outcome.
            this.Loading.Show();
            userService.VerifyLogin(txtAccount.Text, txtPassword.Text, LoginCompleted);
        }

        /// <summary>
        /// MainActivity starts as a fresh task, so the screens under the login are closed; an
        /// unfinished profile is opened on top of it.
        /// </summary>
        private void LoginCompleted(Exception e, VerifyLoginInfo.Response response)
        {
            this.Loading.Hide();
            if (e != null)
            {
                this.ShowToast(e.Message);
                return;
            }
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                this.ShowToast(response.Result.ResultDesc);
                return;
            }
            // The user is committed before MainActivity or ProfileActivity is started.
            Setting.Commit(response.User);
            var intent = new Intent(this, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            this.StartActivity(intent);
            // The check reads the user just saved; any other value leads straight to MainActivity
            // alone.
            if (response.User.FinishProfile == 0)
            {
                this.StartActivity(typeof(ProfileActivity));
            }
            this.Finish();
        }
    }
}
