/*
 * Gives five claim operations (add, read, update, delete and a report) the same shape: each names
 * a remote method, hands its request object to the inherited generic Execute and returns at once,
 * with the result arriving later through the callback.
 */
using System;

namespace Canteen.Droid
{
    public class FeedingService : Service
    {
        public void AddClaim(AddClaimInfo.Request request, Action<Exception, AddClaimInfo.Response> action)
        {
            this.Execute<AddClaimInfo.Response>("AddClaim", request, action);
        }

        public void GetClaim(GetClaimInfo.Request request, Action<Exception, GetClaimInfo.Response> action)
        {
            this.Execute<GetClaimInfo.Response>("GetClaim", request, action);
        }

        public void UpdateClaim(UpdateClaimInfo.Request request, Action<Exception, UpdateClaimInfo.Response> action)
        {
            this.Execute<UpdateClaimInfo.Response>("UpdateClaim", request, action);
        }

        public void DelClaim(DelClaimInfo.Request request, Action<Exception, DelClaimInfo.Response> action)
        {
            this.Execute<DelClaimInfo.Response>("DelClaim", request, action);
        }

        public void GetClaimReport(GetClaimReportInfo.Request request, Action<Exception, GetClaimReportInfo.Response> action)
        {
            // Like the other four, no request checks happen here; a null request is simply
            // serialized as JSON and sent.
            this.Execute<GetClaimReportInfo.Response>("GetClaimReport", request, action);
        }
    }
}
