/*
 * Covers app launch and login. At start the phone is on the login screen and the server holds
 * exactly one terminal record filled in with the OS type, device id, screen size and app version.
 * Login goes through the base class helper and lands on the main screen.
 */
using System.Linq;
using Xunit;

namespace Canteen.Tests
{
    // The start registers the terminal and opens the login screen; logging in.
    public class LoginTests : PhoneTest
    {
        [Fact]
        public void StartRegistersTheTerminalAndOpensLogin()
        {
            Assert.Equal("LoginActivity", phone.ActivityName);
            var terminal = server.Terminals.Single();
            Assert.Equal("Android", terminal.OsType);
            // The device id and the app version are only checked for being present, not for their
            // values.
            Assert.False(string.IsNullOrEmpty(terminal.TerminalImei));
            Assert.True(terminal.ScreenWidth > 0 && terminal.ScreenHeight > 0);
            Assert.False(string.IsNullOrEmpty(terminal.AppVersion));
        }

        [Fact]
        public void LogInOpensMain()
        {
            LogIn();
            Assert.Equal("MainActivity", phone.ActivityName);
        }
    }
}
