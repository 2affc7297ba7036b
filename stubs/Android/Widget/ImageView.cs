// Stand-in for Android.Widget.ImageView (Mono.Android): keeps the bitmap or drawable resource it shows.
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        int resource;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>A BitmapDrawable for a bitmap; null for a resource, as no art files come with the app here.</summary>
        public Drawable Drawable { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            resource = 0;
            Drawable = bm == null ? null : new BitmapDrawable(bm);
        }

        public void SetImageResource(int resId)
        {
            resource = resId;
            Drawable = null;
        }

        /// <summary>Decodes the file the Uri names, as Android does for file Uris.</summary>
        public void SetImageURI(Android.Net.Uri uri)
        {
            SetImageBitmap(uri == null || !File.Exists(uri.Path) ? null : BitmapFactory.DecodeFile(uri.Path, null));
        }

        internal override string HostState()
        {
            if (Drawable is BitmapDrawable bd) return "image " + bd.Bitmap.Width + "x" + bd.Bitmap.Height;
            return resource != 0 ? "drawable " + ResourceName(resource) : "";
        }
    }
}
