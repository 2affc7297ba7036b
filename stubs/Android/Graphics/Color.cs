// Stand-in for Android.Graphics.Color (Mono.Android): an ARGB colour.
namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public byte A { get; private set; }

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static Color DarkGray => new Color(0x44, 0x44, 0x44);
        public static Color Green => new Color(0, 0xFF, 0);
        public static Color Red => new Color(0xFF, 0, 0);
    }
}
