// Stand-in for the Android host: the phone's state (back stack, dialogs, toasts, notifications, services, outside apps, settings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Host
{
    internal static class Device
    {
        internal class Outside { public Intent Intent; public object Requester; public int Code; }

        internal static Assembly App;
        internal static string AppDir, DataDir;
        /// <summary>
        /// These fixed values are what the phone reports, where Android gives the real device's
        /// identity, version and screen.
        /// </summary>
        internal static string DeviceId = "860000000000001", Brand = "Host", Model = "Phone", Release = "4.4.2";
        internal static int Width = 1080, Height = 1920;
        internal static float Density = 3;

        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>(), Events = new List<string>();
        internal static readonly List<KeyValuePair<int, Notification>> Notifications = new List<KeyValuePair<int, Notification>>();
        internal static Outside Waiting;
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static int startId;

        internal static Activity Top => Stack.LastOrDefault();

        internal static void Boot()
        {
            MainThread.Start();
            Stack.Clear(); Dialogs.Clear(); Toasts.Clear(); Events.Clear(); Notifications.Clear(); services.Clear();
            Waiting = null;
            MainThread.Post(() =>
            {
                var type = App.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.IsDefined(typeof(ApplicationAttribute)));
                var app = type == null ? new Application() : (Application)Activator.CreateInstance(type);
                Application.Current = app;
                Application.Context = app;
                app.OnCreate();
                var main = App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                if (main != null) Start(new Intent(app, main), null, -1);
            });
        }

        internal static void Event(string text) { lock (Events) Events.Add(text); }
        internal static void Toast(string text) { lock (Toasts) Toasts.Add(text); Event("toast " + text); }

        internal static Java.Lang.Object SystemService(string name)
        {
            switch (name)
            {
                case Context.WindowService: return new Android.Views.WindowManager();
                case Context.VibratorService: return new Vibrator();
                case Context.NotificationService: return new NotificationManager();
                case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
                default: return null;
            }
        }

        internal static void Fill(Android.Util.DisplayMetrics m)
        {
            m.Density = Density; m.WidthPixels = Width; m.HeightPixels = Height; m.DensityDpi = (int)(Density * 160);
        }

        internal static void Start(Intent intent, object requester, int code)
        {
            var copy = new Intent(intent);
            MainThread.Post(() => Launch(copy, requester, code));
        }

        static void Launch(Intent intent, object requester, int code)
        {
            var type = intent.Component;
            if (type == null)
            {
                Top?.HostPause();
                // Every intent without a component counts as an outside app here, even one the
                // app's own activities could handle, whereas Android resolves it against all
                // intent filters.
                Waiting = new Outside { Intent = intent, Requester = requester, Code = code };
                return;
            }
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask | ActivityFlags.NewTask))
                foreach (var a in Stack.AsEnumerable().Reverse().ToArray()) Destroy(a);
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && Stack.FindLastIndex(a => a.GetType() == type) is int i && i >= 0)
                foreach (var a in Stack.Skip(i).Reverse().ToArray()) Destroy(a);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Requester = requester;
            activity.RequestCode = code;
            Top?.HostPause();
            Stack.Add(activity);
            activity.HostCreate();
        }

        static void Destroy(Activity a)
        {
            Stack.Remove(a);
            Dialogs.RemoveAll(d => d.Context == a);
            a.HostDestroy();
        }

        internal static void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            MainThread.Post(() =>
            {
                if (!Stack.Contains(a)) return;
                var top = a == Top;
                a.HostPause();
                Stack.Remove(a);
                Deliver(a.Requester, a.RequestCode, a.ResultCode, a.ResultData);
                if (top && Waiting == null) Top?.HostResume();
                Destroy(a);
            });
        }

        /// <summary>The activity and every one under it finish, the lowest first, so none gets a result.</summary>
        internal static void FinishAffinity(Activity a)
        {
            foreach (var below in Stack.Take(Stack.IndexOf(a) + 1).ToArray()) Finish(below);
        }

        static void Deliver(object requester, int code, Result result, Intent data)
        {
            if (code < 0) return;
            data = data == null ? null : new Intent(data);
            if (requester is Fragment f) { if (f.Activity != null) f.OnActivityResult(code, result, data); }
            else if (requester is Activity r && !r.Destroyed) r.HostResult(code, result, data);
            else if (requester is Phone) Event("result " + result + (data?.Extras == null ? "" : string.Concat(data.Extras.Keys.Select(k => " " + k + "=" + data.Extras.Value(k)))));
        }

        /// <summary>The outside app answers (camera, gallery, crop; browser and dialer just close). Null or an error text.</summary>
        internal static string Answer(bool ok, string file)
        {
            var w = Waiting;
            if (w == null) return "no outside app is waiting";
            if (file != null && !File.Exists(file)) return "no file " + file;
            Intent data = null;
            if (ok)
            {
                var output = (w.Intent.GetExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri)?.Path;
                switch (w.Intent.Action)
                {
                    case Android.Provider.MediaStore.ActionImageCapture:
                        if (file == null || output == null) return "the camera needs a FILE and the intent an output";
                        Copy(file, output);
                        data = new Intent();
                        break;
                    case Intent.ActionGetContent:
                        if (file == null) return "the gallery needs a FILE";
                        data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file))));
                        break;
                    case "com.android.camera.action.CROP":
                        if (output == null) return "the crop intent has no output";
                        Copy(file ?? w.Intent.Data.Path, output);
                        break;
                }
            }
            Waiting = null;
            Deliver(w.Requester, w.Code, ok ? Result.Ok : Result.Canceled, data);
            Top?.HostResume();
            return null;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(from, to, true);
        }

        internal static void StartService(Intent intent)
        {
            var copy = new Intent(intent);
            MainThread.Post(() =>
            {
                // An intent without a component starts nothing here, unlike Android, which
                // resolves it to a service whose filter matches.
                if (copy.Component == null) return;
                if (!services.TryGetValue(copy.Component, out var service))
                {
                    services[copy.Component] = service = (Service)Activator.CreateInstance(copy.Component);
                    service.OnCreate();
                }
                service.OnStart(copy, ++startId);
            });
        }

        internal static void Broadcast(string action)
        {
            foreach (var t in App.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.IsDefined(typeof(BroadcastReceiverAttribute))
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action))))
                MainThread.Post(() => ((BroadcastReceiver)Activator.CreateInstance(t)).OnReceive(Application.Context, new Intent(action)));
        }

        internal static void Notify(int id, Notification n)
        {
            var i = Notifications.FindIndex(p => p.Key == id);
            if (i >= 0) Notifications[i] = new KeyValuePair<int, Notification>(id, n);
            else Notifications.Add(new KeyValuePair<int, Notification>(id, n));
            Event("notification " + (i >= 0 ? i : Notifications.Count - 1) + ": " + n.Title + " | " + n.Text);
        }
    }
}
