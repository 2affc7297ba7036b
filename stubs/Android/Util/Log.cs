// Stand-in for Android.Util.Log (Mono.Android): log lines go to the trace listeners, as logcat is apart from the screen.
using System.Diagnostics;

namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            string line = level + "/" + tag + ": " + msg;
            Trace.WriteLine(line);
            return line.Length;
        }
    }
}
