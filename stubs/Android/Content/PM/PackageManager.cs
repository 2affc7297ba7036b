// Stand-in for Android.Content.PM.PackageManager and PackageInfo (Mono.Android): the app's package, read from Properties/AndroidManifest.xml.
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        static PackageInfo manifest;

        internal static PackageInfo Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                var root = XElement.Load(Path.Combine(Host.Device.AppDir, "Properties", "AndroidManifest.xml"));
                XNamespace android = "http://schemas.android.com/apk/res/android";
                return manifest = new PackageInfo
                {
                    PackageName = (string)root.Attribute("package"),
                    VersionName = (string)root.Attribute(android + "versionName"),
                    VersionCode = (int?)root.Attribute(android + "versionCode") ?? 0,
                };
            }
        }

        internal static void Reset() => manifest = null;

        /// <summary>
        /// flags are ignored in this stub; Android fills the activities of the PackageInfo when
        /// Activities is asked for.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            packageName == Manifest.PackageName ? Manifest : throw new NameNotFoundException(packageName);

        public class NameNotFoundException : Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}
