// Stand-in for Android.Graphics.BitmapFactory (Mono.Android): decodes image files with System.Drawing.
using System.Drawing;
using System.IO;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        /// <summary>Null when the file is missing or is no image, as on Android.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            // An empty or null path throws here, since only IO and access errors are caught, while
            // Android's decodeFile answers null for any path it cannot open.
            try { return DecodeByteArray(File.ReadAllBytes(pathName), opts); }
            catch (IOException) { return null; }
            catch (System.UnauthorizedAccessException) { return null; }
        }

        internal static Bitmap DecodeByteArray(byte[] data, Options opts)
        {
            try
            {
                using (var ms = new MemoryStream(data))
                using (var img = Image.FromStream(ms))
                {
                    int sample = 1;
                    while (opts != null && sample * 2 <= opts.InSampleSize) sample *= 2;
                    return new Bitmap(new System.Drawing.Bitmap(img, (img.Width + sample - 1) / sample, (img.Height + sample - 1) / sample));
                }
            }
            catch (System.ArgumentException) { return null; }
        }

        public class Options : Java.Lang.Object
        {
            public int InSampleSize { get; set; }
        }
    }
}
