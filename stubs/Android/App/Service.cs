// Stand-in for Android.App.Service (Mono.Android): a background component the host creates on StartService.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public abstract class Service : Context
    {
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual void OnStart(Intent intent, int startId) { }
        public virtual void OnDestroy() { }
    }
}
