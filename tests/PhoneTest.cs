using System;
using System.IO;
using System.Net;
using Host;
using Xunit;

namespace Canteen.Tests
{
    /// <summary>
    /// One replacement server and one phone per test, each with its own data folder; the app
    /// reaches the server through the default proxy, as the phone does through http_proxy.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly Canteen.WebService.Server server = new Canteen.WebService.Server();
        protected readonly Phone phone;
        protected readonly string data = Path.Combine(Path.GetTempPath(), "canteen-test-" + Guid.NewGuid().ToString("N"));

        protected PhoneTest()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Start());
            phone = new Phone(data, typeof(Canteen.Droid.MyApplication).Assembly);
            Assert.Null(phone.Boot());
        }

        public virtual void Dispose()
        {
            phone.Dispose();
            server.Stop();
            Directory.Delete(data, true);
        }

        /// <summary>Runs a phone action and fails the test on the phone's own error text.</summary>
        protected string Do(string error)
        {
            Assert.Null(error);
            return phone.Screen();
        }

        protected string LogIn(string account = "admin", string password = "123456")
        {
            Do(phone.Type("txtAccount", account));
            Do(phone.Type("txtPassword", password));
            return Do(phone.Tap("btnLogin"));
        }

        /// <summary>An answer that comes late, as over a slow network: the requests of the first action go to a
        /// second server on the same data, which answers only once the other actions are done (the phone stops
        /// waiting for it meanwhile). The screen when all is answered.</summary>
        protected string Late(System.Func<string> first, params System.Func<string>[] then)
        {
            var late = new Canteen.WebService.Server { Users = server.Users, Sessions = server.Sessions, Menus = server.Menus, Materials = server.Materials, Claims = server.Claims };
            var proxy = System.Net.WebRequest.DefaultWebProxy;
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + late.Start());
            phone.TimeoutMillis = 500;
            lock (late)
            {
                Assert.StartsWith("still busy", first());
                System.Net.WebRequest.DefaultWebProxy = proxy;
                foreach (var act in then) Assert.StartsWith("still busy", act());
            }
            phone.TimeoutMillis = 60000;
            var screen = Do(phone.Wait(0));
            late.Stop();
            return screen;
        }

        /// <summary>A small JPEG in the data folder, for the camera and gallery to hand back.</summary>
        protected string Photo(string name = "photo.jpg", int width = 64, int height = 48)
        {
            var path = Path.Combine(data, name);
            using (var b = new System.Drawing.Bitmap(width, height)) b.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            return path;
        }
    }
}
