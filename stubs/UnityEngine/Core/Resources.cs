// Stand-in for UnityEngine.Resources (engine stand-in, not Unity): plain prefab files and data files from Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            Messages.CallPlain(o, "Awake");
            Messages.CallPlain(o, "OnEnable");
            return o;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];

        public TextAsset() { }

        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }

        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object result;

        public Object asset { get { return result; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".lua", ".html", ".htm", ".yaml" };

        static string Root { get { return Path.Combine(Application.AssetsFolder, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (loaded.TryGetValue(key, out Object cached) && cached) return cached;
            Object o = Read(path, systemTypeInstance);
            if (o != null) loaded[key] = o;
            return o;
        }

        static Object Read(string path, Type type)
        {
            // A web address names no asset of the project's, as Unity answers null for a path with none.
            if (path.Contains("://")) return null;
            string file = Path.Combine(Root, path);
            if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
            {
                GameObject prefab = PrefabFile.Load(file + ".prefab", Path.GetFileName(path));
                return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string found = textExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (found != null) return new TextAsset { data = File.ReadAllBytes(found), name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreateAsset(Path.GetFileName(path));
            if (typeof(Component).IsAssignableFrom(type)) return GameObject.CreateAsset(Path.GetFileName(path)).GetComponent(type);
            return Placeholders.Asset(type, Path.GetFileName(path));
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { result = Load(path, type) };
            r.Complete();
            return r;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static Object[] LoadAll(string path) { return new Object[0]; }

        public static Object[] LoadAll(string path, Type type) { return new Object[0]; }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }

        internal static void Clear() { loaded.Clear(); }
    }

    // A prefab file: one line per object, "name: Component, Component(field=value; field=value; list=a|b)", two spaces of
    // indent a child level; "name (inactive)" is saved inactive; "field=null" leaves a reference empty.
    internal static class PrefabFile
    {
        internal static GameObject Load(string file, string rootName)
        {
            var stack = new List<GameObject>();
            var scripts = new List<(GameObject go, Type type, string values)>();
            GameObject root = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int indent = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                string name = colon < 0 ? line : line.Substring(0, colon).Trim();
                bool inactive = name.EndsWith(" (inactive)");
                GameObject go = GameObject.CreateAsset(inactive ? name.Substring(0, name.Length - 11) : name);
                if (inactive) go.SetActive(false);
                if (indent == 0 || root == null) root = go;
                else go.transform.SetParent(stack[Math.Min(indent, stack.Count) - 1].transform, false);
                if (stack.Count > indent) stack.RemoveRange(indent, stack.Count - indent);
                stack.Add(go);
                if (colon < 0) continue;
                foreach (string comp in Regex.Split(line.Substring(colon + 1), @",(?![^(]*\))"))
                {
                    string typeName = comp.Trim(), values = null;
                    if (typeName.Length == 0) continue;
                    int open = typeName.IndexOf('(');
                    if (open > 0) { values = typeName.Substring(open + 1).TrimEnd(')'); typeName = typeName.Substring(0, open).Trim(); }
                    Type t = TypeFinder.Find(typeName) ?? throw new UnityException("Prefab " + file + ": no component type " + typeName);
                    scripts.Add((go, t, values));
                }
            }
            // Components go on once the whole hierarchy stands, so their reference fields find the children the file names
            // (a script a field already put there is not added twice); the values the file gives are set before Awake.
            List<(GameObject go, Type type, string values)> outer = pending;
            pending = new List<(GameObject go, Type type, string values)>(scripts);
            try
            {
                foreach (var s in scripts)
                {
                    int i = pending.IndexOf(s);
                    if (i < 0) continue;
                    pending.RemoveAt(i);
                    Component c = s.go.GetComponentNoCreate(s.type);
                    if (c == null) Add(s.go, s.type, s.values);
                    // A script already there (a required one, the transform) still takes the values its own line gives.
                    else if (s.values != null) SetValues(c, s.values);
                }
            }
            finally { pending = outer; }
            return root ?? GameObject.CreateAsset(rootName);
        }

        // The lines' scripts not yet on their objects: one a field of an earlier line puts there gets its own line's
        // values before its blanks are made, as Unity reads every script of a prefab before any is used.
        static List<(GameObject go, Type type, string values)> pending = new List<(GameObject go, Type type, string values)>();

        internal static Component AddListed(GameObject go, Type type)
        {
            int i = pending.FindIndex(p => p.go == go && type.IsAssignableFrom(p.type));
            if (i < 0) return null;
            var s = pending[i];
            pending.RemoveAt(i);
            return Add(s.go, s.type, s.values);
        }

        // "field=value; field=value": a number, bool, enum name or text, as the Inspector serialises them; for a reference
        // field, the Resources path of an asset (an item prefab, say), or null; gives the fields left empty.
        static List<string> SetValues(Component c, string values)
        {
            var empty = new List<string>();
            foreach (string pair in values.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string key = pair.Substring(0, eq).Trim(), text = pair.Substring(eq + 1).Trim();
                FieldInfo f = Placeholders.SerializedFields(c.GetType()).FirstOrDefault(x => x.Name == key)
                    ?? throw new UnityException("Prefab: " + c.GetType().Name + " has no field " + key);
                if (text == "null") empty.Add(key);
                else f.SetValue(c, Value(text, f.FieldType, c));
            }
            return empty;
        }

        // An array or a List is its elements' values split by '|' (none for an empty text); a reference names an object
        // below (the prefab's own; each leading "../" starts one parent up) or else an asset.
        static object Value(string text, Type ft, Component c)
        {
            bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
            if (ft.IsArray || list)
            {
                Type et = list ? ft.GetGenericArguments()[0] : ft.GetElementType();
                string[] items = text.Length == 0 ? new string[0] : text.Split('|');
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i].Trim(), et, c), i);
                return list ? Activator.CreateInstance(ft, a) : a;
            }
            // A Vector2 or Vector3 is its x, y (and z) split by a space.
            if (ft == typeof(Vector2) || ft == typeof(Vector3))
            {
                float[] v = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return ft == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            // A UnityEvent is its persistent listeners, "<object>:<Component>.<Method>" as the Inspector stores them, split by '|'.
            if (typeof(Events.UnityEventBase).IsAssignableFrom(ft))
            {
                var e = (Events.UnityEventBase)Activator.CreateInstance(ft);
                foreach (string call in text.Split('|'))
                {
                    int colon = call.LastIndexOf(':'), dot = call.LastIndexOf('.');
                    Component target = ((GameObject)Value(call.Substring(0, colon).Trim(), typeof(GameObject), c)).GetComponent(call.Substring(colon + 1, dot - colon - 1));
                    e.persistent.Add(new KeyValuePair<Object, MethodInfo>(target, target.GetType().GetMethod(call.Substring(dot + 1).Trim())));
                }
                return e;
            }
            if (!typeof(Object).IsAssignableFrom(ft)) return ft.IsEnum ? Enum.Parse(ft, text) : Convert.ChangeType(text, ft, CultureInfo.InvariantCulture);
            Transform from = c.transform;
            for (; text.StartsWith("../") && from.parent != null; text = text.Substring(3)) from = from.parent;
            Transform own = from.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == text);
            if (own == null) return Resources.Load(text, ft);
            return ft == typeof(GameObject) ? own.gameObject : (object)own.GetComponent(ft);
        }

        // One script put on an object with the values a prefab line gives (the host's add).
        internal static Component Add(GameObject go, Type type, string values)
        {
            return go.AddComponent(type, values == null ? null : x => SetValues(x, values));
        }
    }
}
