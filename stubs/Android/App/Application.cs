// Stand-in for Android.App.Application (Mono.Android): the app's process-wide object; Context is the app context.
using System;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        internal static Application Current;
        public static Android.Content.Context Context { get; internal set; }

        public Application() { }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnCreate() { }
    }
}
