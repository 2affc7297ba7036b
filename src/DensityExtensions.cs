/*
 * Static extension helpers for converting dp to pixels, testing whether a value lies between two
 * bounds, turning a content Uri into a file path, and loading an image file upright according to
 * its EXIF orientation. SetBitmap chains into Rotate.
 */
using System;
using System.IO;
using System.Text;

using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Lang;

namespace Canteen.Droid {
    public static class DensityExtensions {
        /// <summary>
        /// A single DisplayMetrics shared by all calls. Each ToPixels call overwrites it before
        /// reading it.
        /// </summary>
        static readonly DisplayMetrics displayMetrics = new DisplayMetrics();

        public static int ToPixels(this Context ctx, int dp) {
            var windowManager = ctx.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            windowManager.DefaultDisplay.GetMetrics(displayMetrics);
            float scale = displayMetrics.Density;
            // Adding 0.5 before truncating rounds to the nearest pixel. For example, 16 dp at
            // density 1.5 gives 24.5, which becomes 24.
            return (int)(dp * scale + 0.5f);
        }

        /// <summary>
        /// Both bounds are exclusive by default. For example, 5 with bounds 1 and 5 is false unless
        /// includeUpperBound is true.
        /// </summary>
        public static bool IsBetween<T>(this T t, T lowerBound, T upperBound, bool includeLowerBound = false, bool includeUpperBound = false)
       where T : IComparable<T> {
            if (t == null) {
                throw new ArgumentNullException("t");
            }

            int compareLower = t.CompareTo(lowerBound);
            int compareUpper = t.CompareTo(upperBound);

            return (includeLowerBound && compareLower == 0) ||
                   (includeUpperBound && compareUpper == 0) ||
                   (compareLower > 0 && compareUpper < 0);
        }

        /// <summary>
        /// Reads the first column of the Uri's first row and keeps the text after the last ':' as
        /// an image id, or the whole text if there is none. It then looks up that id in external
        /// MediaStore images and returns the file path from its data column.
        /// </summary>
        public static string ToPath(this Android.Net.Uri uri) {
            string imageId = string.Empty;
            using (ICursor c = Android.App.Application.Context.ContentResolver.Query(uri, null, null, null, null)) {
                if (c == null) {
                    // If the resolver gives no cursor, the Uri's own path is returned.
                    return uri.Path;
                }

                c.MoveToFirst();
                string document_id = c.GetString(0);
                imageId = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }

            string selection = "_id =? ";

            string path = string.Empty;
            // Returns an empty string when the MediaStore query yields no cursor or no row.
            using (ICursor cursor = Android.App.Application.Context.ContentResolver.Query(Android.Provider.MediaStore.Images.Media.ExternalContentUri, null, selection, new string[] { imageId }, null)) {
                if (cursor != null) {
                    int columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    if (cursor.MoveToFirst()) {
                        path = cursor.GetString(columnIndex);
                    }
                }
            }

            return path;
        }

        public static void SetBitmap(this ImageView txtImage, string path, BitmapFactory.Options options = null) {
            txtImage.SetImageBitmap(Rotate(path, options));
        }

        /// <summary>
        /// Only the three rotate orientations are turned into degrees. Every other EXIF value,
        /// including flips and a missing tag, means no rotation.
        /// </summary>
        public static Bitmap Rotate(this string path, BitmapFactory.Options options = null) {
            var exif = new ExifInterface(path);
            int orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, 0);

            switch (orientation) {
                case ((int)Android.Media.Orientation.Rotate90):
                    orientation = 90;
                    break;
                case ((int)Android.Media.Orientation.Rotate180):
                    orientation = 180;
                    break;
                case ((int)Android.Media.Orientation.Rotate270):
                    orientation = 270;
                    break;
                default:
                    orientation = 0;
                    break;
            }

            Bitmap bmp = null;
            // Any options given, such as a sample size, apply to the decode.
            Bitmap bmpSource = BitmapFactory.DecodeFile(path, options);

            if (orientation != 0) {
                var matrix = new Matrix();
                int width = bmpSource.Width;
                int height = bmpSource.Height;
                matrix.SetRotate(orientation);

                // 创建新的图片
                bmp = Bitmap.CreateBitmap(bmpSource, 0, 0, width, height, matrix, true);
                if (!bmpSource.IsRecycled) {
                    bmpSource.Recycle();
                }
            } else {
                // When no rotation is needed, the decoded bitmap is returned as it is.
                bmp = bmpSource;
            }

            return bmp;
        }
    }
}
