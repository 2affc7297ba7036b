// Stand-in for Android.OS.Build, Environment, IBinder and Vibrator (Mono.Android): the phone's settings and devices.
using System.IO;

namespace Android.OS
{
    public static class Build
    {
        public static string Brand => Host.Device.Brand;
        public static string Model => Host.Device.Model;
        public static class VERSION { public static string Release => Host.Device.Release; }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(Host.Device.DataDir, "sdcard"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type);
    }

    public interface IBinder { }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Repeat is ignored; Android repeats the pattern from that index until cancelled.
        /// </summary>
        public void Vibrate(long[] pattern, int repeat) => Host.Device.Event("vibrate " + string.Join(",", pattern));
    }
}
