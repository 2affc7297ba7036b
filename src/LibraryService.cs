/*
 * Fetches keyword categories and keywords by sending typed requests to named remote methods
 * through the inherited generic Execute.
 */
using System;

namespace Canteen.Droid
{
    public class LibraryService : Service
    {
        public void GetKwCategory(GetKwCategoryInfo.Request request, Action<Exception, GetKwCategoryInfo.Response> action)
        {
            this.Execute<GetKwCategoryInfo.Response>("GetKwCategory", request, action);
        }

        public void GetKw(GetKwInfo.Request request, Action<Exception, GetKwInfo.Response> action)
        {
            // The remote method name sent here is "GetKwInfo", not the C# method's own name.
            this.Execute<GetKwInfo.Response>("GetKwInfo", request, action);
        }
    }
}
