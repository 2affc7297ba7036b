// Stand-in for Android.Views.ViewGroup (Mono.Android): a view that holds child views.
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters);
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // Android throws IllegalStateException here, not InvalidOperationException.
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            // Null params keep the child's own LayoutParameters, even when those are null, while
            // Android falls back to the group's default layout params.
            if (@params != null) child.LayoutParameters = @params;
            child.Parent = this;
            Children.Insert(index < 0 ? Children.Count : index, child);
        }

        public void RemoveView(View view)
        {
            if (view != null && Children.Remove(view)) view.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in Children) child.Parent = null;
            Children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id) return this;
            foreach (var child in Children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        internal override void HostPrintContent(StringBuilder sb, string indent)
        {
            foreach (var child in Children) child.HostPrint(sb, indent);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// A MarginLayoutParams source loses its margins here, while Android copies them
            /// through a separate overload.
            /// </summary>
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int RightMargin { get; set; }
        }
    }
}
