// Stand-in for Com.Nostra13.Universalimageloader.Core.ImageLoaderConfiguration (Universal Image Loader binding): the loader's settings.
using Android.Content;

namespace Com.Nostra13.Universalimageloader.Core
{
    public class ImageLoaderConfiguration : Java.Lang.Object
    {
        ImageLoaderConfiguration(Context context) { Context = context; }

        internal Context Context { get; private set; }
        internal DisplayImageOptions DefaultDisplayImageOptions { get; } = new DisplayImageOptions.Builder().Build();

        public static ImageLoaderConfiguration CreateDefault(Context context) => new ImageLoaderConfiguration(context);
    }
}
