// Stand-in for Android.App.Activity (Mono.Android): a screen of the app, run by the host's back stack.
using System;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Context
    {
        internal object Requester;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Resumed, Destroyed, IsFinishing;
        internal View Content;
        LayoutInflater inflater;
        FragmentManager fragments;

        public Activity() { }
        public Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public LayoutInflater LayoutInflater => inflater ?? (inflater = new LayoutInflater(this));
        public FragmentManager FragmentManager => fragments ?? (fragments = new FragmentManager(this));

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(layoutResID, null, false);
        public View FindViewById(int id) => Content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (Host.MainThread.IsCurrent) action(); else Host.MainThread.Post(action);
        }

        public override void StartActivity(Intent intent) => Host.Device.Start(intent, this, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Host.Device.Start(intent, this, requestCode);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Host.Device.Finish(this);
        public void FinishAffinity() => Host.Device.FinishAffinity(this);
        /// <summary>
        /// Does nothing in this stub; Android applies the given enter and exit animations to the
        /// next transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);

        internal void HostCreate()
        {
            // OnCreate always gets null here, whereas Android passes the saved state when an
            // activity is recreated.
            OnCreate(null);
            if (IsFinishing) return;
            HostResume();
            Attach(Content);
        }
        /// <summary>The content joins the window: as Android's AbsListView.onAttachedToWindow, lists read their adapters again.</summary>
        static void Attach(View view)
        {
            if (view is Android.Widget.AdapterView a) a.DataChanged(false);
            for (int i = 0; view is ViewGroup g && i < g.ChildCount; i++) Attach(g.GetChildAt(i));
        }
        internal void HostResume() { if (Resumed || Destroyed) return; Resumed = true; OnResume(); }
        internal void HostPause() => Resumed = false;
        internal void HostDestroy()
        {
            Resumed = false;
            Destroyed = IsFinishing = true;
            FragmentManager.Each(f => f.OnDestroy());
            OnDestroy();
        }
        internal void HostResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void HostBack() => OnBackPressed();
    }
}
