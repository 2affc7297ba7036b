/*
 * Starts NotificationService once the device finishes booting, through a receiver registered for
 * the boot-completed broadcast.
 */
using System;

using Android.App;
using Android.Content;
using Android.Media;
using Android.Widget;

namespace Canteen.Droid {
    [BroadcastReceiver]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class BootBroadcastReceiver : BroadcastReceiver {
        public override void OnReceive(Context context, Intent intent) {
            // The action is checked again before the service is started with an explicit class on
            // an ActionRun intent.
            if (intent.Action == Intent.ActionBootCompleted) {
                Intent service = new Intent(Intent.ActionRun);
                service.SetClass(context, typeof(NotificationService));
                context.StartService(service);
            }
        }
    }
}
