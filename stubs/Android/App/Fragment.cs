// Stand-in for Android.App.Fragment, FragmentManager and FragmentTransaction (Mono.Android): fragments put into a container view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        internal int Container;
        View view;

        public Activity Activity { get; private set; }
        public FragmentManager FragmentManager => Activity?.FragmentManager;

        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }

        public void StartActivity(Intent intent) => Host.Device.Start(intent, this, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Host.Device.Start(intent, this, requestCode);

        internal void HostAttach(Activity activity, ViewGroup container)
        {
            Activity = activity;
            OnAttach(activity);
            // OnCreate always gets null here; Android passes the saved state when the fragment is
            // recreated.
            OnCreate(null);
            view = OnCreateView(activity.LayoutInflater, container, null);
            if (view != null) container?.AddView(view);
        }

        internal void HostDetach(ViewGroup container)
        {
            OnDestroy();
            if (view != null) container?.RemoveView(view);
            view = null;
            Activity = null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Fragment> added = new List<Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Each(Action<Fragment> action) { foreach (var f in added.ToArray()) action(f); }

        internal void Replace(int containerViewId, Fragment fragment)
        {
            if (activity.Destroyed) return;
            var container = activity.FindViewById<ViewGroup>(containerViewId);
            foreach (var old in added.FindAll(f => f.Container == containerViewId)) { added.Remove(old); old.HostDetach(container); }
            fragment.Container = containerViewId;
            added.Add(fragment);
            fragment.HostAttach(activity, container);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            steps.Add(() => manager.Replace(containerViewId, fragment));
            return this;
        }

        /// <summary>
        /// Always returns 0 here; Android returns a negative number when the transaction was not
        /// added to the back stack.
        /// </summary>
        public int Commit()
        {
            var run = steps.ToArray();
            Host.MainThread.Post(() => { foreach (var s in run) s(); });
            return 0;
        }
    }
}
