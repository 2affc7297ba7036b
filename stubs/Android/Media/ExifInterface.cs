// Stand-in for Android.Media.ExifInterface and Orientation (Mono.Android): reads a JPEG's EXIF orientation through System.Drawing.
using System;
using System.Drawing;
using System.Linq;

namespace Android.Media
{
    public enum Orientation { Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly int? orientation;

        public ExifInterface(string filename)
        {
            try
            {
                using (var img = Image.FromFile(filename))
                {
                    var item = img.PropertyIdList.Contains(0x0112) ? img.GetPropertyItem(0x0112) : null;
                    // A SHORT below 256, whichever byte order the file uses (libgdiplus keeps the file's).
                    if (item != null && item.Value.Length >= 2) orientation = item.Value[0] | item.Value[1];
                }
            }
            catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException) { }
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return tag == TagOrientation && orientation.HasValue ? orientation.Value : defaultValue;
        }
    }
}
