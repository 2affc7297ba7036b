// Stand-in for Android.Widget.ViewFlipper (Mono.Android): shows one of its children at a time.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ViewFlipper : FrameLayout
    {
        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs) { }

        int displayed;
        public int DisplayedChild
        {
            get { return displayed; }
            set { displayed = value >= ChildCount ? 0 : value < 0 ? ChildCount - 1 : value; }
        }

        public void ShowNext() { DisplayedChild = displayed + 1; }
        public void ShowPrevious() { DisplayedChild = displayed - 1; }

        /// <summary>Animations are ids only here: the flipper remembers them.</summary>
        internal int InAnimation { get; private set; }
        internal int OutAnimation { get; private set; }
        /// <summary>
        /// Android instead loads the animation from this resource and plays it when the shown child
        /// changes.
        /// </summary>
        public void SetInAnimation(Context context, int resourceID) { InAnimation = resourceID; }
        public void SetOutAnimation(Context context, int resourceID) { OutAnimation = resourceID; }

        internal override string HostState() => "showing " + displayed;

        internal override void HostPrintContent(System.Text.StringBuilder sb, string indent)
        {
            GetChildAt(displayed)?.HostPrint(sb, indent);
        }
    }
}
