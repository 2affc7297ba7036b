// Stand-in for Android.Widget's layouts (Mono.Android): LinearLayout, FrameLayout, TableLayout, TableRow, ScrollView.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : MarginLayoutParams
        {
            /// <summary>
            /// Any source's margins are dropped here, while Android's overloads for margin and
            /// LinearLayout sources copy them.
            /// </summary>
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The whole content is on the phone's screen here, so the scroll position never moves.</summary>
        public bool FullScroll(FocusSearchDirection direction) => false;
    }
}
