// Stand-in for Android.OS.Bundle (Mono.Android): named values kept by value.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values;
        public Bundle() { values = new Dictionary<string, object>(); }
        public Bundle(Bundle b) { values = new Dictionary<string, object>(b.values); }

        /// <summary>
        /// A null key throws here, unlike Android's Bundle, which accepts one.
        /// </summary>
        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;

        internal IEnumerable<string> Keys => values.Keys;
        internal void Set(string key, object value) => values[key] = value;
        internal object Value(string key) => values.TryGetValue(key, out var v) ? v : null;
    }
}
