// Stand-in for Android.Widget.AdapterView, AbsListView, ListView and GridView (Mono.Android): rows rendered through the adapter, item taps, scrolling.
using System;
using System.Text;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        BaseAdapter adapter;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public BaseAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter?.Observers.Remove(this);
                adapter = value;
                adapter?.Observers.Add(this);
                DataChanged(true);
            }
        }

        public int Count => adapter == null ? 0 : adapter.Count;
        /// <summary>Every rendered row is on the phone's screen.</summary>
        public int LastVisiblePosition => ChildCount - 1;

        /// <summary>Called before the rows are rendered again after the data changed.</summary>
        protected virtual void HandleDataChanged() { }

        /// <summary>Renders every row through GetView, handing back the previous row views as convertView
        /// (none after a new adapter is set).</summary>
        internal void DataChanged(bool reset)
        {
            if (reset) RemoveAllViews();
            HandleDataChanged();
            var scrap = Children.ToArray();
            RemoveAllViews();
            for (int i = 0; i < Count; i++)
                AddView(adapter.GetView(i, i < scrap.Length ? scrap[i] : null, this));
        }

        /// <summary>Every row is on the phone's screen, so there is nothing to scroll to.</summary>
        public virtual void SetSelection(int position) { }

        /// <summary>Host hook: the phone taps row N.</summary>
        internal virtual bool HostItemClick(int position)
        {
            if (ItemClick == null || position < 0 || position >= ChildCount) return false;
            ItemClick(this, new ItemClickEventArgs(this, GetChildAt(position), position, adapter.GetItemId(position)));
            return true;
        }

        /// <summary>Host hook: the phone long-presses row N.</summary>
        internal bool HostItemLongClick(int position)
        {
            if (ItemLongClick == null || position < 0 || position >= ChildCount) return false;
            var e = new ItemLongClickEventArgs(true, this, GetChildAt(position), position, adapter.GetItemId(position));
            ItemLongClick(this, e);
            return e.Handled;
        }

        internal override string HostState() => ChildCount + " rows";

        internal override void HostPrintContent(StringBuilder sb, string indent)
        {
            for (int i = 0; i < ChildCount; i++) HostPrintRow(sb, indent, i, GetChildAt(i));
        }

        /// <summary>Prints a row one level deeper, each of its lines prefixed with [position].</summary>
        internal static void HostPrintRow(StringBuilder sb, string indent, int position, View row)
        {
            var rowText = new StringBuilder();
            row.HostPrint(rowText, "");
            foreach (var line in rowText.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                sb.Append(indent).Append("  [").Append(position).Append("] ").AppendLine(line);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
            public bool Handled { get; set; }
        }
    }

    public enum ScrollState { Idle = 0, TouchScroll = 1 }

    public abstract class AbsListView : AdapterView
    {
        IOnScrollListener scrollListener;

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetOnScrollListener(IOnScrollListener l) { scrollListener = l; }

        /// <summary>Host hook: the phone scrolls the list to its end, so the last rows come into view and the list comes to rest.</summary>
        internal void HostScrollToEnd()
        {
            if (scrollListener == null) return;
            scrollListener.OnScrollStateChanged(this, ScrollState.TouchScroll);
            scrollListener.OnScroll(this, 0, ChildCount, Count);
            scrollListener.OnScrollStateChanged(this, ScrollState.Idle);
        }

        public interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context, null) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context, null) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }
}
