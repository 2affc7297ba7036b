using System;

using Android.App;
using Android.Content;
using Android.Media;
using Android.Widget;

namespace Canteen.Droid {
    /// <summary>
    /// Starts NotificationService when the device has finished booting.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    public class BootBroadcastReceiver : BroadcastReceiver {
        public override void OnReceive(Context context, Intent intent) {
            // Other broadcasts delivered to this receiver are ignored.
            if (intent.Action == "android.intent.action.BOOT_COMPLETED") {
                Intent service = new Intent("android.intent.action.RUN");
                service.SetClass(context, typeof(NotificationService));
                context.StartService(service);
            }
        }
    }
}
