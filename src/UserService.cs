/*
 * Sends login, profile, organization and password requests through the inherited generic Execute,
 * each under its own remote method name, and hands the callback either an exception or the typed
 * response.
 */
using System;

namespace Canteen.Droid
{
    public class UserService : Service
    {
        public void VerifyLogin(string account, string password, Action<Exception, VerifyLoginInfo.Response> action)
        {
            // Only this method builds its own request: the account and password from the caller
            // plus the device ID, read from Setting.DeviceId at the moment of the call.
            this.Execute<VerifyLoginInfo.Response>("VerifyLogin",
                    new VerifyLoginInfo.Request
                    {
                        UserCode = account,
                        UserPassword = password,
                        TerminalImei = Setting.DeviceId
                    }, action);
        }

        public void UpdateProfile(UpdateProfileInfo.Request request, Action<Exception, UpdateProfileInfo.Response> action)
        {
            this.Execute<UpdateProfileInfo.Response>("UpdateProfile", request, action);
        }

        public void UpdateOrganization(UpdateOrganizationInfo.Request request, Action<Exception, UpdateOrganizationInfo.Response> action)
        {
            this.Execute<UpdateOrganizationInfo.Response>("UpdateOrganization", request, action);
        }

        public void UpdatePassword(UpdatePasswordInfo.Request request, Action<Exception, UpdatePasswordInfo.Response> action)
        {
            this.Execute<UpdatePasswordInfo.Response>("UpdatePassword", request, action);
        }
    }
}
