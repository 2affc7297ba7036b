/*
 * Common base for the app's screens, giving each a loading dialog made on first use, a toast
 * helper and a fade transition after back. OnDestroy dismisses and drops the dialog so it does not
 * outlive its activity.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid
{
	public abstract class BaseActivity : Activity
	{
        public class LoadingDialog : Dialog
        {
            public LoadingDialog (Android.Content.Context context) : base (context, Resource.Style.Loading)
            {
                this.SetCanceledOnTouchOutside (false);
            }

            protected override void OnCreate (Bundle bundle)
            {
                base.OnCreate (bundle);
                SetContentView (Resource.Layout.LoadingDialog);
            }
        }

		private LoadingDialog loading;

        /// <summary>
        /// Made on first access only; the dialog uses the Loading style and ignores taps outside
        /// it.
        /// </summary>
        public LoadingDialog Loading 
		{
			get
			{
				if (loading == null) {
                    loading = new LoadingDialog (this);
                }
				return loading;
			}
		}
		
		public Toast ShowToast(string msg, ToastLength duration = ToastLength.Short)
		{
			Toast toast = Toast.MakeText (this, msg, duration);			
			toast.Show ();
            return toast;
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			if(loading != null)
			{
				loading.Dismiss ();
                loading = null;
			}
		}

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            FinishAnimation();
        }

        /// <summary>
        /// Virtual so a screen can change the transition; callers run it right after Finish, which
        /// is when OverridePendingTransition applies to the closing.
        /// </summary>
        public virtual void FinishAnimation()
        {
            this.OverridePendingTransition(Resource.Animator.FadeIn, Resource.Animator.FadeOut);       
        }
	}
}
