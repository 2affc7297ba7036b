// Stand-in for Android.Provider.MediaStore (Mono.Android): the names of the camera intent and of the media tables.
namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public static class InterfaceConsts { public const string Data = "_data"; }
            }
        }
    }
}
