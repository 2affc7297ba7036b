/*
 * Collects a feedback title and body, sends them through FeedbackService and, once the server
 * accepts them, hands the saved record back to the calling screen. The submit handler checks the
 * two fields and starts the asynchronous call. FeedbackCompleted is passed as that call's
 * callback: it either reports the failure and keeps the form open, or returns the response data as
 * a JSON "Model" extra with Result.Ok and closes.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class FeedbackActivity : FrameActivity
    {
        private global::Android.Widget.EditText txtTitle;
        private global::Android.Widget.EditText txtContent;

        FeedbackService feedbackService = new FeedbackService();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContent(Resource.Layout.Feedback);

            Caption = "反馈";
            //查找控件
            txtTitle = FindViewById<global::Android.Widget.EditText>(Resource.Id.txt_title);
            txtContent = FindViewById<global::Android.Widget.EditText>(Resource.Id.txt_content);
            
            //返回
            var btnLeft = FindViewById(Resource.Id.btn_left);
            btnLeft.Click += OnLeft;
            //提交
            var btnFeedback = FindViewById(Resource.Id.btn_feedback);
            btnFeedback.Click += FeedbackClick;
        }
        /// <summary>
        /// 上传反馈
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FeedbackClick(object sender, System.EventArgs e)
        {
            // Only null or empty text is refused, so a title made of spaces passes; the content is
            // checked only once the title is present.
            if (string.IsNullOrEmpty(txtTitle.Text))
            {
                ShowToast("请输入反馈标题");
                return;
            }
            if (string.IsNullOrEmpty(txtContent.Text))
            {
                ShowToast("请输入反馈内容");
                return;
            }

            // Shown before the request; the callback hides it first on every path, so a failed
            // call does not leave it on screen.
            Loading.Show();
            feedbackService.AddFeedback(new AddFeedbackInfo.Request()
            {
                FeedbackTitle = txtTitle.Text,
                FeedbackContent = txtContent.Text
            }, FeedbackCompleted);
        }

        private void FeedbackCompleted(System.Exception e, AddFeedbackInfo.Response response)
        {
            Loading.Hide();

            if (e != null)
            {
                ShowToast(e.Message);
                return;
            }
            // A call that completes without an exception can still be refused by the server; its
            // description is shown and the form stays open for another try.
            if (response.Result.ResultNum != (int)EnumResult.Success)
            {
                ShowToast(response.Result.ResultDesc);
                return;
            }

            Intent intent = new Intent();
            intent.PutExtra("Model", JsonConvert.SerializeObject(response.Data));
            this.SetResult(Result.Ok, intent);
            Finish();

            FinishAnimation();
        }
    }
}
