// Stand-in for Android.Graphics.Point (Mono.Android): two integer coordinates.
namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
