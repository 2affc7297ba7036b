// Stand-in for Android.Util.DisplayMetrics (Mono.Android): screen size and density, filled by Display or Resources.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public int DensityDpi { get; set; }
    }
}
