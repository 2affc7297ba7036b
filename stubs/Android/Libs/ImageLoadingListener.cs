// Stand-in for Universal Image Loader's IImageLoadingListener, SimpleImageLoadingListener, FailReason and FadeInBitmapDisplayer (binding).
using System;
using Android.Graphics;
using Android.Views;
using Com.Nostra13.Universalimageloader.Core.Assist;

namespace Com.Nostra13.Universalimageloader.Core.Listener
{
    public interface IImageLoadingListener
    {
        void OnLoadingStarted(string imageUri, View view);
        void OnLoadingFailed(string imageUri, View view, FailReason failReason);
        void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage);
        void OnLoadingCancelled(string imageUri, View view);
    }

    public class SimpleImageLoadingListener : Java.Lang.Object, IImageLoadingListener
    {
        public virtual void OnLoadingStarted(string imageUri, View view) { }
        public virtual void OnLoadingFailed(string imageUri, View view, FailReason failReason) { }
        public virtual void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage) { }
        public virtual void OnLoadingCancelled(string imageUri, View view) { }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Assist
{
    public class FailReason : Java.Lang.Object
    {
        /// <summary>
        /// Only the cause is kept; the library's FailReason also carries a FailType such as
        /// IO_ERROR or DECODING_ERROR.
        /// </summary>
        public FailReason(Exception cause) { Cause = cause; }
        public Exception Cause { get; private set; }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Display
{
    public static class FadeInBitmapDisplayer
    {
        /// <summary>Fades the view in; the phone's text screen has no frames to show it in.</summary>
        public static void Animate(View imageView, int durationMillis) { }
    }
}
