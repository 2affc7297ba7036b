// Stand-in for Android.Support.V4.Widget.SwipeRefreshLayout (support library): pull to refresh.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }
        internal int[] ColorSchemeResources { get; private set; }

        /// <summary>
        /// Only stores the ids; the real layout resolves them to colours for its spinner.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds) { ColorSchemeResources = colorResIds; }

        /// <summary>Host hook: the phone pulls the layout down.</summary>
        internal void HostPull()
        {
            if (Refreshing) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        internal override string HostState() => Refreshing ? "refreshing" : "";
    }
}
