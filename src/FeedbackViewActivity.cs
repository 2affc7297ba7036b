/*
 * Shows the title, content and reply of a single feedback record passed in by the starting screen,
 * binding them to three text views once in OnCreate; nothing here edits the record or sends data
 * back.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    /// <summary>
    /// Read-only view of one feedback item and its reply. It needs a JSON "Model" extra;
    /// without it the deserializing throws.
    /// </summary>
    [Activity]
    public class FeedbackViewActivity : FrameActivity
    {
        private global::Android.Widget.TextView txtTitle;
        private global::Android.Widget.TextView txtContent;
        private global::Android.Widget.TextView txtReplyContent;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContent(Resource.Layout.FeedbackView);

            Caption = "反馈";
            // The record arrives as one JSON string extra holding a whole FeedbackInfo, and its
            // three text fields are copied to the views below.
            var model = JsonConvert.DeserializeObject<FeedbackInfo>(Intent.GetStringExtra("Model"));
            //查找控件
            txtTitle = FindViewById<global::Android.Widget.TextView>(Resource.Id.txt_title);
            txtContent = FindViewById<global::Android.Widget.TextView>(Resource.Id.txt_content);
            txtReplyContent = FindViewById<global::Android.Widget.TextView>(Resource.Id.txt_replycontent);
            //绑定数据
            txtTitle.Text = model.FeedbackTitle;
            txtContent.Text = model.FeedbackContent;
            txtReplyContent.Text = model.ReplyContent;
        }
    }
}
