// Stand-in for Android.Content.Res.Resources and AssetManager (Mono.Android): strings.xml, display metrics and the Assets folder next to the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        Dictionary<string, string> strings;

        public DisplayMetrics DisplayMetrics
        {
            get { var m = new DisplayMetrics(); Host.Device.Fill(m); return m; }
        }

        public string GetString(int id) => GetString(Host.Ids.Name(id, "String") ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x")));

        internal string GetString(string name)
        {
            if (strings == null)
            {
                var file = Path.Combine(Host.Device.AppDir, "Resources", "values", "strings.xml");
                strings = File.Exists(file) ? XElement.Load(file).Elements("string").GroupBy(e => (string)e.Attribute("name"))
                    .ToDictionary(g => g.Key, g => Unescape(g.First().Value)) : new Dictionary<string, string>();
            }
            return strings.TryGetValue(name, out var s) ? s : throw new NotFoundException("String resource " + name);
        }

        /// <summary>
        /// Handles only \n, \' and \"; Android also decodes escapes such as \t and \\ and collapses
        /// whitespace outside quotes.
        /// </summary>
        static string Unescape(string s) => s.Trim('"').Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

        public class NotFoundException : Exception { public NotFoundException(string message) : base(message) { } }
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Host.Device.AppDir, "Assets", fileName));
    }
}
