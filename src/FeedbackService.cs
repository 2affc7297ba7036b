/*
 * Reads and submits feedback by passing each request to the inherited generic Execute under a
 * fixed remote method name; the callback later gets an exception or the typed response.
 */
using System;

namespace Canteen.Droid
{
    public class FeedbackService : Service
    {
        public void GetFeedback(GetFeedbackInfo.Request request, Action<Exception, GetFeedbackInfo.Response> action)
        {
            this.Execute<GetFeedbackInfo.Response>("GetFeedback", request, action);
        }

        public void AddFeedback(AddFeedbackInfo.Request request, Action<Exception, AddFeedbackInfo.Response> action)
        {
            this.Execute<AddFeedbackInfo.Response>("AddFeedback", request, action);
        }
    }
}
