// Stand-in for Com.Nostra13.Universalimageloader.Core.ImageLoader (Universal Image Loader binding): downloads images into ImageViews off the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Android.Graphics;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Com.Nostra13.Universalimageloader.Core
{
    public class ImageLoader : Java.Lang.Object
    {
        public static ImageLoader Instance { get; } = new ImageLoader();

        ImageLoaderConfiguration configuration;
        /// <summary>The latest load each view waits for (UI thread only); an older one that ends later is cancelled.</summary>
        readonly Dictionary<ImageView, object> loads = new Dictionary<ImageView, object>();

        ImageLoader() { }

        /// <summary>The first configuration stays, as in the library.</summary>
        public void Init(ImageLoaderConfiguration configuration)
        {
            if (this.configuration == null) this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public void DisplayImage(string uri, ImageView imageView) => DisplayImage(uri, imageView, null, null);
        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options) => DisplayImage(uri, imageView, options, null);

        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options, IImageLoadingListener listener)
        {
            if (configuration == null) throw new InvalidOperationException("ImageLoader must be init with configuration before using");
            if (imageView == null) throw new ArgumentException("Wrong arguments were passed to displayImage() method (ImageView reference must not be null)");
            options = options ?? configuration.DefaultDisplayImageOptions;
            listener = listener ?? new SimpleImageLoadingListener();
            loads.Remove(imageView);
            listener.OnLoadingStarted(uri, imageView);
            if (string.IsNullOrEmpty(uri))
            {
                imageView.SetImageBitmap(null);
                listener.OnLoadingComplete(uri, imageView, null);
                return;
            }
            if (options.ResetViewBeforeLoading) imageView.SetImageBitmap(null);
            var token = new object();
            loads[imageView] = token;
            Host.MainThread.OperationStarted();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Bitmap bitmap = null;
                Exception error = null;
                try
                {
                    using (var client = new WebClient()) bitmap = BitmapFactory.DecodeByteArray(client.DownloadData(uri), null);
                    if (bitmap == null) error = new InvalidDataException("Image can't be decoded [" + uri + "]");
                }
                catch (Exception e) { error = e; }
                Host.MainThread.Post(() =>
                {
                    try
                    {
                        if (!loads.TryGetValue(imageView, out var latest) || latest != token) { listener.OnLoadingCancelled(uri, imageView); return; }
                        loads.Remove(imageView);
                        if (bitmap == null) { listener.OnLoadingFailed(uri, imageView, new FailReason(error)); return; }
                        imageView.SetImageBitmap(bitmap);
                        listener.OnLoadingComplete(uri, imageView, bitmap);
                    }
                    finally { Host.MainThread.OperationCompleted(); }
                });
            });
        }
    }
}
