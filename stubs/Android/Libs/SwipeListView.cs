// Stand-in for FortySevenDeg.SwipeListView (SwipeListView binding): a ListView whose rows are tapped on their front view and swiped away.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace FortySevenDeg.SwipeListView
{
    public class SwipeListView : ListView
    {
        public SwipeListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwipeListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected SwipeListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<SwipeListViewClickedEventArgs> FrontViewClicked;
        public event EventHandler<SwipeListViewDismissedEventArgs> Dismissed;

        /// <summary>Resets a recycled row's swipe state; the phone only swipes rows away, so no row is ever left open.</summary>
        public void Recycle(View convertView, int position) { }

        /// <summary>Closes rows swiped open; the phone only swipes rows away, so none is open.</summary>
        public void CloseOpenedItems() { }

        /// <summary>A tap on a row lands on its front view.</summary>
        internal override bool HostItemClick(int position)
        {
            if (FrontViewClicked == null || position < 0 || position >= ChildCount) return false;
            FrontViewClicked(this, new SwipeListViewClickedEventArgs(position));
            return true;
        }

        /// <summary>Host hook: the phone swipes row N away.</summary>
        internal void HostSwipe(int position)
        {
            if (position >= 0 && position < ChildCount) Dismissed?.Invoke(this, new SwipeListViewDismissedEventArgs(new[] { position }));
        }
    }

    public class SwipeListViewClickedEventArgs : EventArgs
    {
        public SwipeListViewClickedEventArgs(int position) { Position = position; }
        public int Position { get; private set; }
    }

    public class SwipeListViewDismissedEventArgs : EventArgs
    {
        public SwipeListViewDismissedEventArgs(int[] reverseSortedPositions) { ReverseSortedPositions = reverseSortedPositions; }
        public int[] ReverseSortedPositions { get; private set; }
    }
}
