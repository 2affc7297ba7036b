// Stand-in for Android.Graphics.Bitmap (Mono.Android): an image held in a System.Drawing bitmap.
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Img = System.Drawing.Bitmap;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        Img image;

        internal Bitmap(Img image) { this.image = image; Width = image.Width; Height = image.Height; }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool IsRecycled => image == null;

        public void Recycle()
        {
            image?.Dispose();
            image = null;
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (image == null) throw new InvalidOperationException("Can't compress a recycled bitmap");
            if (format == CompressFormat.Png) { image.Save(stream, ImageFormat.Png); return true; }
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var ps = new EncoderParameters(1))
            {
                ps.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(stream, codec, ps);
            }
            return true;
        }

        /// <summary>The (x, y, width, height) part of source, turned by the matrix's rotation (a multiple of 90 degrees).</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            float degrees = m?.Degrees ?? 0;
            // Any matrix other than a rotation by a multiple of 90 degrees throws here, and filter
            // is ignored, unlike Android, which applies the whole matrix.
            if (degrees % 90 != 0) throw new NotSupportedException("Only rotations by multiples of 90 degrees are supported.");
            var part = source.image.Clone(new System.Drawing.Rectangle(x, y, width, height), source.image.PixelFormat);
            int turns = ((int)(degrees / 90) % 4 + 4) % 4;
            part.RotateFlip(new[] { System.Drawing.RotateFlipType.RotateNoneFlipNone, System.Drawing.RotateFlipType.Rotate90FlipNone,
                System.Drawing.RotateFlipType.Rotate180FlipNone, System.Drawing.RotateFlipType.Rotate270FlipNone }[turns]);
            return new Bitmap(part);
        }

        public enum CompressFormat { Jpeg, Png }
    }
}
