
/*
 * Sends a terminal registration with a null callback, ignoring the reply.
 */
namespace Canteen.Droid
{
    public class UtilityService : Service
    {
        public void RegTerminal(RegTerminalInfo.Request request)
        {
            this.Execute("RegTerminal", request, null);
        }
    }
}
