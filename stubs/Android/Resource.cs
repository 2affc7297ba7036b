// Stand-in for Android.Resource (Mono.Android): the platform's own resource ids that the app names.
namespace Android
{
    public static class Resource
    {
        public static class Color
        {
            public const int HoloBlueBright = 17170459, HoloGreenLight = 17170452, HoloGreenDark = 17170453,
                HoloOrangeLight = 17170456, HoloOrangeDark = 17170457, HoloRedLight = 17170454;
        }
    }
}
