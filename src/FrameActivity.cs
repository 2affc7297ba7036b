/*
 * Puts every derived screen inside one shared layout holding a title, a Left and a Right button,
 * and a FrameLayout slot. Derived screens call base.OnCreate first, then SetContent to place their
 * own layout in the slot, and set Caption for the title. The Left button is wired to OnLeft, which
 * closes the screen with the fade transition unless a screen overrides it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Canteen.Droid
{
    public abstract class FrameActivity : BaseActivity
    {
		private TextView txtCaption;
        private View btnLeft, btnRight;

        /// <summary>
        /// Usable only after OnCreate has found txtCaption.
        /// </summary>
        public string Caption
        {
            get { return txtCaption.Text; }
            set { txtCaption.Text = value; }
        }
        /// <summary>
        /// Looked up once and cached; Right works the same way, but nothing here wires a click to
        /// it.
        /// </summary>
        public View Left
        {
            get
            {
                if (btnLeft == null)
                {
                    btnLeft = FindViewById(Resource.Id.Left);
                }
                return btnLeft;
            }
        }

        public View Right
        {
            get
            {
                if (btnRight == null)
                {
                    btnRight = FindViewById(Resource.Id.Right);
                }
                return btnRight;
            }
        }

        protected FrameLayout Frame
        {
            get;
            private set;
        }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            SetContentView(Resource.Layout.FrameLayout);
            this.txtCaption = FindViewById<TextView>(Resource.Id.Caption);
            this.Frame = FindViewById<FrameLayout>(Resource.Id.Frame);
            this.Left.SetBackgroundResource(Resource.Drawable.btn_left);
            this.Left.Click += this.OnLeft;
		}

        /// <summary>
        /// Removes earlier content first, so each call replaces the slot; the view is inflated
        /// without a parent and given match-parent size here, so the layout root's own size
        /// attributes are not used.
        /// </summary>
        protected void SetContent(int layoutResID)
        {
            this.Frame.RemoveAllViews();
            this.Frame.AddView(
                this.LayoutInflater.Inflate(layoutResID, null, false), 
                new FrameLayout.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent, 
                    ViewGroup.LayoutParams.MatchParent));
        }

		protected void SetContent(View view)
		{			
            this.Frame.RemoveAllViews();
			this.Frame.AddView(
				view, 
				new FrameLayout.LayoutParams(
					ViewGroup.LayoutParams.MatchParent, 
					ViewGroup.LayoutParams.MatchParent));
		}

        protected virtual void OnLeft(object sender, EventArgs e)
        {
            this.Finish();
            this.FinishAnimation();
        }
    }
}
