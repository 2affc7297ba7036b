/*
 * Shows a notice's HTML body in a web view, with the caption from the "Caption" extra and the
 * markup from "Content" loaded under an empty base URL.
 */
using Android.App;
using Android.OS;

namespace Canteen.Droid {
    [Activity]
    public class MessageViewActivity : FrameActivity {

        private Android.Webkit.WebView webview;

        protected override void OnCreate(Bundle bundle) {
            
            base.OnCreate(bundle);
            SetContent(Resource.Layout.MessageView);
            Caption = Intent.GetStringExtra("Caption");

            webview = FindViewById<Android.Webkit.WebView>(Resource.Id.webview);
            webview.LoadDataWithBaseURL(string.Empty, Intent.GetStringExtra("Content"), "text/html", "utf-8", string.Empty);
        }

    }
}
