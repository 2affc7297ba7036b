// Stand-in for Android.Content.Intent (Mono.Android): what to start, with its extras kept by value.
using System;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, ClearTask = 0x00008000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionCall = "android.intent.action.CALL",
            ActionGetContent = "android.intent.action.GET_CONTENT", ActionBootCompleted = "android.intent.action.BOOT_COMPLETED",
            ActionRun = "android.intent.action.RUN";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) : this(action) { Data = uri; }
        /// <summary>
        /// packageContext is unused here; the type alone names the component, whereas Android takes
        /// the package from the context.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; Flags = o.Flags;
            if (o.Extras != null) Extras = new Bundle(o.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        internal Type Component { get; private set; }

        Bundle Put() => Extras ?? (Extras = new Bundle());
        public Intent PutExtra(string name, string value) { Put().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Put().Set(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Put().Set(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Put().Set(name, value?.Clone()); return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { Put().Set(name, value); return this; }
        public Intent PutExtras(Bundle extras) { foreach (var k in extras.Keys) Put().Set(k, extras.Value(k)); return this; }

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras?.Value(name) is int v ? v : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.Value(name) is bool v ? v : defaultValue;
        public string[] GetStringArrayExtra(string name) => (string[])(Extras?.Value(name) as string[])?.Clone();
        internal object GetExtra(string name) => Extras?.Value(name);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = type; return this; }
    }
}
