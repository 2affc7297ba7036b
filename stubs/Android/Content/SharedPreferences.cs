// Stand-in for Android.Content.ISharedPreferences (Mono.Android): named settings kept in a file of the current phone's data folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly string name;
        public SharedPreferences(string name) { this.name = name; }

        string File => Path.Combine(Host.Device.DataDir, "shared_prefs", name + ".xml");

        internal Dictionary<string, object> Load() => System.IO.File.Exists(File)
            ? XElement.Load(File).Elements().ToDictionary(e => (string)e.Attribute("name"), e => e.Name == "int" ? (object)(int)e.Attribute("value") : e.Value)
            : new Dictionary<string, object>();

        internal void Save(Dictionary<string, object> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            new XElement("map", values.Select(p => p.Value is int i
                ? new XElement("int", new XAttribute("name", p.Key), new XAttribute("value", i))
                : new XElement("string", new XAttribute("name", p.Key), p.Value))).Save(File);
        }

        /// <summary>
        /// A stored value of the other type gives defValue here, whereas Android throws
        /// ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) => Load().TryGetValue(key, out var v) && v is string s ? s : defValue;
        public int GetInt(string key, int defValue) => Load().TryGetValue(key, out var v) && v is int i ? i : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }
            /// <summary>
            /// Always returns true here; a failed write throws instead of giving false as it does
            /// on Android.
            /// </summary>
            public bool Commit()
            {
                lock (prefs)
                {
                    var values = prefs.Load();
                    foreach (var c in changes) values[c.Key] = c.Value;
                    prefs.Save(values);
                }
                return true;
            }
        }
    }
}
