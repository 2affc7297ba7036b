// Stand-in for Android's Context (Mono.Android): what the app reaches the host through.
using System;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window", VibratorService = "vibrator", NotificationService = "notification",
            TelephonyService = "phone";

        protected Context() { }
        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Resources Resources => Resources.Instance;
        public AssetManager Assets => AssetManager.Instance;
        public PackageManager PackageManager => PackageManager.Instance;
        public string PackageName => PackageManager.Manifest.PackageName;
        public ContentResolver ContentResolver => ContentResolver.Instance;

        public Java.Lang.Object GetSystemService(string name) => Host.Device.SystemService(name);
        /// <summary>
        /// The mode is ignored, and each call gives a new object over the same file, whereas
        /// Android returns one shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public virtual void StartActivity(Intent intent) => Host.Device.Start(intent, null, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public void StartService(Intent service) => Host.Device.StartService(service);
    }
}
