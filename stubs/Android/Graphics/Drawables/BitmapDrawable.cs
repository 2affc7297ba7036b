// Stand-in for Android.Graphics.Drawables.Drawable and BitmapDrawable (Mono.Android): what an ImageView draws.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; private set; }
    }
}
