// Stand-in for Android.Net.Uri (Mono.Android): an immutable URI reference (file://, http://, tel:...).
using System;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public string Scheme => text.IndexOf(':') is int i && i > 0 ? text.Substring(0, i) : null;

        /// <summary>The decoded path of a hierarchical URI, null for an opaque one (tel:123).</summary>
        public string Path
        {
            get
            {
                var rest = Scheme == null ? text : text.Substring(Scheme.Length + 1);
                if (Scheme != null && !rest.StartsWith("/")) return null;
                if (rest.StartsWith("//")) { var slash = rest.IndexOf('/', 2); rest = slash < 0 ? "" : rest.Substring(slash); }
                var end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }

        public override string ToString() => text;
        public override bool Equals(object o) => o is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}
