// Stand-in for Com.Nostra13.Universalimageloader.Core.ImageLoaderConfiguration (Universal Image Loader binding): the loader's settings.
using Android.Content;

namespace Com.Nostra13.Universalimageloader.Core
{
    public class ImageLoaderConfiguration : Java.Lang.Object
    {
        internal DisplayImageOptions DefaultDisplayImageOptions { get; } = new DisplayImageOptions.Builder().Build();

        /// <summary>The defaults: plain display options; the context only placed the library's caches, which the stand-in does not keep.</summary>
        public static ImageLoaderConfiguration CreateDefault(Context context) => new ImageLoaderConfiguration();
    }
}
