// Stand-in for the Android host: resource ids to names and back, through the app's Resource class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class Ids
    {
        static Dictionary<string, Dictionary<string, int>> kinds;

        static Dictionary<string, Dictionary<string, int>> Kinds
        {
            get
            {
                if (kinds != null) return kinds;
                var resource = Device.App?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
                return kinds = (resource?.GetNestedTypes() ?? new Type[0]).ToDictionary(t => t.Name, t =>
                    t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int))
                        .GroupBy(f => f.Name).ToDictionary(g => g.Key, g => (int)g.First().GetValue(null)));
            }
        }

        internal static void Reset() => kinds = null;

        /// <summary>The name of a Resource.Id value, or null.</summary>
        public static string Name(int id) => Name(id, "Id");

        /// <summary>The Resource.Id value of a name, or 0.</summary>
        public static int Find(string name) => Find(name, "Id");

        /// <summary>The name of a value of Resource.KIND (Layout, String, Drawable...), or null.</summary>
        public static string Name(int id, string kind) =>
            Kinds.TryGetValue(kind, out var names) ? names.FirstOrDefault(p => p.Value == id).Key : null;

        public static int Find(string name, string kind) =>
            Kinds.TryGetValue(kind, out var names) && names.TryGetValue(name, out var id) ? id : 0;
    }
}
