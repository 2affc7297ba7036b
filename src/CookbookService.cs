/*
 * Wraps four menu operations as asynchronous calls that send the request to the named remote
 * method through the inherited generic Execute, which serializes it to JSON and later gives the
 * callback either an exception or the deserialized response.
 */
using System;

namespace Canteen.Droid
{
    public class CookbookService : Service
    {
        public void GetMenu(GetMenuInfo.Request request, Action<Exception, GetMenuInfo.Response> action)
        {
            // The string literal is the remote method name that the server dispatches on; renaming
            // the C# method does not change it.
            this.Execute<GetMenuInfo.Response>("GetMenu", request, action);
        }

        public void AddMenu(AddMenuInfo.Request request, Action<Exception, AddMenuInfo.Response> action)
        {
            this.Execute<AddMenuInfo.Response>("AddMenu", request, action);
        }

        public void DelMenu(DelMenuInfo.Request request, Action<Exception, DelMenuInfo.Response> action)
        {
            this.Execute<DelMenuInfo.Response>("DelMenu", request, action);
        }

        public void UpdateMenu(UpdateMenuInfo.Request request, Action<Exception, UpdateMenuInfo.Response> action)
        {
            this.Execute<UpdateMenuInfo.Response>("UpdateMenu", request, action);
        }
    }
}
