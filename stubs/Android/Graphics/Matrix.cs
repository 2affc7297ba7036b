// Stand-in for Android.Graphics.Matrix (Mono.Android): the rotation that Bitmap.CreateBitmap applies.
namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        internal float Degrees { get; private set; }

        public void SetRotate(float degrees) { Degrees = degrees; }
    }
}
