/*
 * Declares an activity that starts with the keyboard hidden and adds nothing to FrameActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class FeedingPurchaseActivity : FrameActivity
    {
    }
}
