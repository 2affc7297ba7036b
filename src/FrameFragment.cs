/*
 * Base fragment that inflates a shared frame layout with a caption, left and right views, and a
 * content area, then lets subclasses fill that area. OnAttach hands the host to OnAttachToMain.
 * OnCreateView caches the frame's views before calling InitializeComponent, so subclasses can call
 * SetContent and FindViewById from there.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;

namespace Canteen.Droid
{
    public abstract class FrameFragment : Fragment
    {
        /// <summary>
        /// Lets subclasses compare activity results against Result.Ok.
        /// </summary>
        protected const int ActivityClosedResult = (int)Result.Ok;

        private TextView txtCaption;

        private View btnLeft;

        private View btnRight;

        protected FrameLayout Frame { get; private set; }

        public BaseActivity MyActivity
        {
            get
            {
                return this.Activity as BaseActivity;
            }
        }

        /// <summary>
        /// Reads and writes the caption TextView directly, so it can only be used once OnCreateView
        /// has run.
        /// </summary>
        public String Caption
        {
            get
            {
                return txtCaption.Text;
            }
            set
            {
                txtCaption.Text = value;
            }
        }

        public View Left
        {
            get
            {
                return btnLeft;
            }
        }

        public View Right
        {
            get
            {
                return btnRight;
            }
        }

        #region init
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // The `as` cast passes null to OnAttachToMain when the host is not a MainActivity.
            OnAttachToMain(activity as MainActivity);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The frame is inflated without a parent, and the container is not used.
            View view = inflater.Inflate(Resource.Layout.FrameFragment, null, false);
            txtCaption = view.FindViewById<TextView>(Resource.Id.ListItemCaption);
            btnLeft = view.FindViewById(Resource.Id.FrameFragment_Left);
            btnRight = view.FindViewById(Resource.Id.FrameFragment_Right);
            Frame = view.FindViewById<FrameLayout>(Resource.Id.FrameFragment_Frame);
            // Runs last, once Frame and the caption, left and right views are set.
            InitializeComponent();
            return view;
        }

        protected abstract void OnAttachToMain(MainActivity activity);

        protected abstract void InitializeComponent();

        protected void SetContent(int layoutResID)
        {
            Frame.RemoveAllViews();
            // Replaces any earlier content and fills the frame.
            Frame.AddView(this.Activity.LayoutInflater.Inflate(layoutResID, null, false), new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        protected void SetContent(View view)
        {
            // Clears the frame first, then adds the view to fill it.
            Frame.RemoveAllViews();
            Frame.AddView(view, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public View FindViewById(int id)
        {
            // Searches only inside the content frame, not the caption bar.
            return Frame.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Frame.FindViewById<T>(id);
        }

        protected Toast ShowToast(String msg, ToastLength duration = ToastLength.Short)
        {
            // Delegates to the host activity. This needs the fragment to be attached to a
            // BaseActivity.
            return (this.Activity as BaseActivity).ShowToast(msg, duration);
        }
        #endregion
    }
}
