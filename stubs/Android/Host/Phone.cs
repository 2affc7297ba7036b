// Stand-in for the Android host: the phone that drives the app (boot, act on views by id name, answer outside apps, move the clock, read the screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Host
{
    public sealed class Phone : IDisposable
    {
        int eventsRead, errorsRead;

        /// <summary>Real time an action may take before the phone reports it still busy.</summary>
        public int TimeoutMillis { get; set; } = 60000;

        public Phone(string dataDir, Assembly app = null)
        {
            Device.App = app ?? Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Canteen.Droid.dll"));
            Device.AppDir = Path.GetDirectoryName(Device.App.Location);
            Device.DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Device.DataDir);
            Ids.Reset();
            LayoutInflater.Reset();
            Android.Content.PM.PackageManager.Reset();
        }

        /// <summary>Starts the app: its Application, then the MainLauncher activity. Null or an error text.</summary>
        public string Boot()
        {
            eventsRead = errorsRead = 0;
            Device.Boot();
            return MainThread.WaitIdle(TimeoutMillis) ? null : Busy;
        }

        public void Dispose()
        {
            MainThread.WaitIdle(TimeoutMillis);
            MainThread.Stop();
        }

        string Busy => "still busy after " + TimeoutMillis / 1000 + " s";

        /// <summary>Runs the action on the UI thread, waits for idle; the action answers null or an error text.</summary>
        string Act(Func<string> action)
        {
            string error = null;
            return MainThread.Run(() => error = action(), TimeoutMillis) ? error : Busy;
        }

        Dialog OpenDialog => Device.Dialogs.LastOrDefault(d => d.IsShowing && (d.Context == Device.Top || !(d.Context is Activity)));

        /// <summary>The view named ID (the open dialog first, then the activity): `NAME` by id, `NAME#K` the K-th view
        /// with that id (rows repeating ids), or, for a view without an id (a calendar day), its text (`#K`: the K-th
        /// view with no text, a blank calendar cell).</summary>
        string On<T>(string id, Func<T, string> action) where T : View => Act(() =>
        {
            var name = id.Split('#');
            var n = Ids.Find(name[0]);
            var k = name.Length > 1 && int.TryParse(name[1], out var i) ? i : 0;
            Func<View, bool> match = v => n != 0 ? v.Id == n : v is TextView t && t.Text == name[0];
            var view = Visible(OpenDialog?.HostContent).Where(match).Skip(k).FirstOrDefault()
                ?? Visible(Device.Top?.Content).Where(match).Skip(k).FirstOrDefault();
            if (view == null) return "no view " + id + " on the screen";
            return view is T t2 ? action(t2) : id + " is a " + view.GetType().Name + ", not a " + typeof(T).Name;
        });

        static IEnumerable<View> Visible(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            for (int i = 0; view is ViewGroup g && i < g.ChildCount; i++)
                foreach (var v in Visible(g.GetChildAt(i))) yield return v;
        }

        public string Tap(string id) => On<View>(id, v => v.PerformClick() ? null : id + " does nothing on a tap");
        public string Type(string id, string text) => On<EditText>(id, v => { v.Text = text ?? ""; return null; });
        /// <summary>Taps row N of a list or grid, or page N of a ViewPager.</summary>
        public string Item(string id, int n) => On<View>(id, v =>
            (v is AdapterView a ? a.HostItemClick(n) : v is Android.Support.V4.View.ViewPager p && p.GetChildAt(n) is View page && page.PerformClick())
                ? null : "no row " + n + " to tap in " + id);
        public string Hold(string id, int n) => On<AdapterView>(id, v => v.HostItemLongClick(n) ? null : "no row " + n + " to hold in " + id);
        public string Swipe(string id, int n) => On<FortySevenDeg.SwipeListView.SwipeListView>(id, v => { v.HostSwipe(n); return null; });
        public string Pull(string id) => On<Android.Support.V4.Widget.SwipeRefreshLayout>(id, v => { v.HostPull(); return null; });
        public string More(string id) => On<AbsListView>(id, v => { v.HostScrollToEnd(); return null; });
        public string Check(string id) => On<CompoundButton>(id, v => { v.HostCheck(); return null; });
        public string Page(string id, int n) => On<Android.Support.V4.View.ViewPager>(id, v => { v.HostPage(n); return null; });

        public string Button(bool positive) => Act(() =>
            OpenDialog == null ? "no dialog is open" : OpenDialog.HostButton(positive) ? null : "the dialog has no " + (positive ? "positive" : "negative") + " button");

        public string Date(DateTime date) => Act(() =>
        {
            if (!(OpenDialog is DatePickerDialog picker)) return "no date picker is open";
            picker.HostDate(date);
            return null;
        });

        public string Back() => Act(() =>
        {
            if (OpenDialog != null) OpenDialog.Dismiss();
            else if (Device.Waiting != null) Device.Answer(false, null);
            else if (Device.Top != null) Device.Top.HostBack();
            else return "no activity";
            return null;
        });

        public string Result(bool ok, string file = null) => Act(() => Device.Answer(ok, file));

        /// <summary>Starts an activity of the app by class name with the given extras (string, int, bool, string[]); the result it returns is printed.</summary>
        public string Start(string activity, IDictionary<string, object> extras = null) => Act(() =>
        {
            var type = Device.App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.Name == activity || t.FullName == activity));
            if (type == null) return "no activity " + activity;
            var intent = new Intent(Application.Context, type);
            foreach (var e in extras ?? new Dictionary<string, object>())
                switch (e.Value)
                {
                    case int i: intent.PutExtra(e.Key, i); break;
                    case bool b: intent.PutExtra(e.Key, b); break;
                    case string[] a: intent.PutExtra(e.Key, a); break;
                    default: intent.PutExtra(e.Key, e.Value?.ToString()); break;
                }
            Device.Start(intent, this, 0);
            return null;
        });

        public string BroadcastBoot() => Act(() => { Device.Broadcast(Intent.ActionBootCompleted); return null; });

        /// <summary>Lets phone time pass, running the delayed work that falls due.</summary>
        public string Wait(double seconds) => MainThread.Advance((long)(seconds * 1000), TimeoutMillis) ? null : Busy;

        public string Notification(int n) => Act(() =>
        {
            if (n < 0 || n >= Device.Notifications.Count) return "no notification " + n;
            var notification = Device.Notifications[n].Value;
            if (notification.Flags.HasFlag(NotificationFlags.AutoCancel)) Device.Notifications.RemoveAt(n);
            notification.Intent?.Send();
            return null;
        });

        public string ActivityName => Device.Top?.GetType().Name;
        public IReadOnlyList<string> Toasts { get { lock (Device.Toasts) return Device.Toasts.ToArray(); } }
        public IReadOnlyList<string> Notifications => Device.Notifications.Select(p => p.Value.Title + " | " + p.Value.Text).ToArray();
        public bool DialogOpen => OpenDialog != null;
        public IReadOnlyList<string> Errors { get { lock (MainThread.Errors) return MainThread.Errors.ToArray(); } }

        /// <summary>The screen as text: the activity and its views, then what happened since the last read.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            var busy = Act(() =>
            {
                var top = Device.Top;
                sb.AppendLine(top == null ? "(no activity)" : "== " + top.GetType().Name);
                top?.Content?.HostPrint(sb, "");
                OpenDialog?.HostPrint(sb);
                var w = Device.Waiting;
                if (w != null) sb.AppendLine("outside app waiting: " + w.Intent.Action + (w.Intent.Data != null ? " " + w.Intent.Data : "") + (w.Intent.Type != null ? " " + w.Intent.Type : ""));
                return null;
            });
            if (busy != null) sb.AppendLine(busy);
            lock (Device.Events) { foreach (var e in Device.Events.Skip(eventsRead)) sb.AppendLine(e); eventsRead = Device.Events.Count; }
            lock (MainThread.Errors) { foreach (var e in MainThread.Errors.Skip(errorsRead)) sb.AppendLine("app error: " + e); errorsRead = MainThread.Errors.Count; }
            return sb.ToString();
        }
    }
}
