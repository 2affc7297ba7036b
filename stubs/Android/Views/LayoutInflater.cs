// Stand-in for Android.Views.LayoutInflater (Mono.Android): builds views from the app's Resources/layout/NAME.axml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static Dictionary<string, Type> types;
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(Load(Host.Ids.Name(resource, "Layout") ?? throw new ArgumentException("no layout #0x" + resource.ToString("x"))));
            // When root is given but attachToRoot is false, root is ignored here, while Android
            // uses it to give the view its layout parameters.
            if (!attachToRoot || root == null) return view;
            root.AddView(view);
            return root;
        }

        static XElement Load(string name) => XElement.Load(Path.Combine(Host.Device.AppDir, "Resources", "layout", name + ".axml"));

        static string Attr(XElement e, string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        View Build(XElement e)
        {
            // Only include is special-cased here; Android's inflater also treats merge, fragment
            // and requestFocus tags specially.
            if (e.Name.LocalName == "include")
            {
                var included = Build(Load(Attr(e, "layout").Split('/').Last()));
                var includeId = IdOf(e);
                if (includeId != 0) included.Id = includeId;
                return included;
            }
            var type = TypeOf(e.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context, new Attributes(e));
            var id = IdOf(e);
            if (id != 0) view.Id = id;
            if (view is TextView text)
            {
                if (Attr(e, "text") is string t) text.Text = Value(t);
                if (Attr(e, "hint") is string h) text.Hint = Value(h);
            }
            if (view is CompoundButton button && Attr(e, "checked") is string c) button.Checked = c == "true";
            switch (Attr(e, "visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(child));
            return view;
        }

        static int IdOf(XElement e) => Attr(e, "id") is string id ? Host.Ids.Find(id.Split('/').Last()) : 0;

        string Value(string v) => v.StartsWith("@string/") ? context.Resources.GetString(v.Substring(8)) : v.Replace("\\n", "\n");

        static Type TypeOf(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var t in typeof(View).Assembly.GetTypes().Concat(Host.Device.App.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsNested))
                {
                    types[t.FullName] = t;
                    if (new[] { "Android.Widget", "Android.Views", "Android.Webkit" }.Contains(t.Namespace) && !types.ContainsKey(t.Name)) types[t.Name] = t;
                }
            }
            return types.TryGetValue(name, out var type) ? type : throw new InvalidOperationException("no view type " + name);
        }

        internal static void Reset() => types = null;

        class Attributes : IAttributeSet
        {
            readonly XElement e;
            public Attributes(XElement e) { this.e = e; }
            public string GetAttributeValue(string namespaceUri, string name) =>
                e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }
    }
}
