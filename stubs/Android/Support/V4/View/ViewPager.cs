// Stand-in for Android.Support.V4.View.ViewPager (support library): pages from a PagerAdapter, one shown at a time.
using System;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        Java.Lang.Object[] pages = new Java.Lang.Object[0];

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public int CurrentItem { get; private set; }

        /// <summary>Setting an adapter destroys the old pages and instantiates every page of the new one.</summary>
        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                for (int i = 0; i < pages.Length; i++) adapter.DestroyItem(this, i, pages[i]);
                adapter = value;
                CurrentItem = 0;
                // The library instantiates only the current page and those within its offscreen
                // limit, one on each side by default, and adds the rest as the user swipes.
                pages = adapter == null ? new Java.Lang.Object[0] : Enumerable.Range(0, adapter.Count).Select(i => adapter.InstantiateItem(this, i)).ToArray();
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Math.Max(0, Math.Min(item, pages.Length - 1));
            if (item == CurrentItem || pages.Length == 0) return;
            CurrentItem = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        Android.Views.View CurrentPage => pages.Length == 0 ? null : Children.FirstOrDefault(v => adapter.IsViewFromObject(v, pages[CurrentItem]));

        /// <summary>Host hook: the phone swipes to page n.</summary>
        internal void HostPage(int n) { SetCurrentItem(n, true); }

        internal override string HostState() => "page " + CurrentItem + " of " + pages.Length;

        internal override void HostPrintContent(StringBuilder sb, string indent)
        {
            var page = CurrentPage;
            if (page != null) AdapterView.HostPrintRow(sb, indent, CurrentItem, page);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; private set; }
        }
    }
}
