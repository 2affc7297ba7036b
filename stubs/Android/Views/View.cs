// Stand-in for Android.Views.View (Mono.Android): a view keeps its state and raises its events.
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public int Id { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Selected { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>No layout pass runs here, so a view keeps the coordinates it has before its first layout.</summary>
        public int Bottom => 0;

        internal int BackgroundResource { get; private set; }
        internal Color? BackgroundColor { get; private set; }
        public void SetBackgroundResource(int resid) { BackgroundResource = resid; BackgroundColor = null; }
        public void SetBackgroundColor(Color color) { BackgroundColor = color; BackgroundResource = 0; }

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        /// <summary>Sizes come from the layout pass, which does not run here.</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }

        /// <summary>What the screen shows of this view besides its type and id ("" when nothing).</summary>
        internal virtual string HostState() => "";

        /// <summary>Host hook: prints this view (and its children or rows) as lines of the phone's screen.</summary>
        internal virtual void HostPrint(StringBuilder sb, string indent)
        {
            if (Visibility != ViewStates.Visible) return;
            string name = Id != 0 ? Host.Ids.Name(Id) : null, state = HostState();
            if (name != null || state != "" || BackgroundResource != 0)
            {
                sb.Append(indent).Append(GetType().Name);
                if (name != null) sb.Append(' ').Append(name);
                if (state != "") sb.Append(' ').Append(state);
                if (BackgroundResource != 0) sb.Append(" bg ").Append(ResourceName(BackgroundResource));
                if (Selected) sb.Append(" selected");
                sb.AppendLine();
            }
            HostPrintContent(sb, indent);
        }

        /// <summary>Prints what this view holds (children, rows, pages) under its own line.</summary>
        internal virtual void HostPrintContent(StringBuilder sb, string indent) { }

        /// <summary>The name of a drawable or mipmap resource id, for the screen.</summary>
        internal static string ResourceName(int id) => Host.Ids.Name(id, "Drawable") ?? Host.Ids.Name(id, "Mipmap") ?? id.ToString();

        internal static string Quote(string s) => "\"" + s.Replace("\n", "\\n") + "\"";

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }
    }
}
