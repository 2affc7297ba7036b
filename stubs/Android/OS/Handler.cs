// Stand-in for Android.OS.Handler and Message (Mono.Android): work posted to the UI thread's looper.
using System;

namespace Android.OS
{
    public sealed class Message : Java.Lang.Object
    {
        public Bundle Data { get; set; }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Action<Message> handler;
        public Handler() { }
        public Handler(Action<Message> handler) { this.handler = handler; }

        /// <summary>
        /// Always the UI thread here, while Android posts to the looper of the thread that made the
        /// handler.
        /// </summary>
        public bool Post(Action action) { Host.MainThread.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Host.MainThread.Post(action, delayMillis); return true; }
        public bool SendMessage(Message msg) { Host.MainThread.Post(() => handler?.Invoke(msg)); return true; }
    }
}
