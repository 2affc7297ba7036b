// Stand-in for Android.App.Notification, NotificationManager and PendingIntent (Mono.Android): notifications shown on the phone.
using System;
using Android.Content;

namespace Android.App
{
    [Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal PendingIntent Intent;

        public Notification(int icon, string tickerText, long when) { Title = tickerText; When = when; }

        public long When { get; set; }
        public NotificationFlags Flags { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle; Text = contentText; Intent = contentIntent;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Host.Device.Notify(id, notification);
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        readonly Intent intent;
        PendingIntent(Context context, Intent intent) { this.context = context; this.intent = intent; }

        /// <summary>
        /// requestCode and flags are ignored here, so UpdateCurrent does not replace the extras of
        /// a matching earlier PendingIntent, as it does on Android.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [Android.Runtime.GeneratedEnum] PendingIntentFlags flags) =>
            new PendingIntent(context, new Intent(intent));

        public void Send() => context.StartActivity(intent);
    }
}
