using System;

namespace Canteen.Droid
{
    public class MessageService : Service
    {
        /// <summary>
        /// Fetches messages through the inherited generic Execute.
        /// </summary>
        public void GetMsg(GetMsgInfo.Request request, Action<Exception, GetMsgInfo.Response> action)
        {
            this.Execute<GetMsgInfo.Response>("GetMsg", request, action);
        }
    }
}
