// Engine stand-in internals: blank children, components and assets for what the project does not ship.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 4;
        static readonly Dictionary<GameObject, int> depth = new Dictionary<GameObject, int>();

        internal static Transform Child(Transform parent, string name)
        {
            GameObject go = parent.gameObject.asset ? GameObject.CreateAsset(name) : new GameObject(name);
            go.placeholder = true;
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            // Any public or SerializeField field counts here whatever its type, while Unity skips
            // field types it cannot serialize, such as a Dictionary.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        // A script added to a placeholder gets a blank for each empty reference field but those its prefab line leaves empty.
        internal static void FillFields(Component c, ICollection<string> keepEmpty)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            GameObject go = c.gameObject;
            depth.TryGetValue(go, out int d);
            if (d >= MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                Type ft = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(ft) || f.GetValue(c) as Object != null || (keepEmpty != null && keepEmpty.Contains(f.Name))) continue;
                object blank = null;
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    if (ft == typeof(Component)) continue;
                    // An object of the field's name below (as a prefab file names it) with its component, else a
                    // reference to a script above, as a prefab wires a child to its owner (also of an abstract type).
                    Transform child = Below(go.transform, f.Name);
                    Component owner = child != null && ft != typeof(GameObject) ? child.gameObject.GetComponentNoCreate(ft) : null;
                    if (owner == null && (child == null || ft.IsAbstract) && typeof(Component).IsAssignableFrom(ft)) owner = Above(c, ft);
                    if (owner != null) { f.SetValue(c, owner); continue; }
                    if (typeof(Component).IsAssignableFrom(ft) && ft.IsAbstract) continue;
                    child = child ?? Child(go.transform, f.Name);
                    depth[child.gameObject] = d + 1;
                    blank = ft == typeof(GameObject) ? child.gameObject : (object)child.gameObject.PlaceholderComponent(ft);
                }
                else blank = Asset(ft, f.Name);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        // An object of that name anywhere below, nearest first, as a prefab may nest it.
        static Transform Below(Transform t, string name)
        {
            var queue = new Queue<Transform>(t.children);
            while (queue.Count > 0)
            {
                Transform c = queue.Dequeue();
                if (!c.destroyed && c.gameObject.name == name) return c;
                foreach (Transform g in c.children) queue.Enqueue(g);
            }
            return null;
        }

        static Component Above(Component self, System.Type type)
        {
            for (Transform p = self.transform; p != null; p = p.parent)
            {
                Component found = p.gameObject.GetComponentNoCreate(type);
                if (found != null && found != (object)self) return found;
            }
            return null;
        }

        // A blank asset of the asked type, or null where the type cannot be made.
        internal static Object Asset(Type type, string name)
        {
            if (type.IsAbstract || type == typeof(Object)) return null;
            Object o;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
            else
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) o = (Object)ctor.Invoke(null);
                else
                {
                    try { o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
                    catch (Exception) { return null; }
                }
            }
            o.name = name;
            return o;
        }

        internal static void Clear() { depth.Clear(); }
    }

    internal static class ObjectCloner
    {
        internal static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldStays, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>();
            var added = new List<Component>();
            GameObject root = CopyObjects(original, map, added);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from && pair.Value is Component to) CopyFields(from, to, map);
            root.activeSelfValue = false;
            if (parent != null) root.transform.SetParent(parent, worldStays);
            place?.Invoke(root.transform);
            root.activeSelfValue = original.activeSelfValue;
            foreach (Component c in added) Lifecycle.Added(c);
            return root;
        }

        static GameObject CopyObjects(GameObject from, Dictionary<Object, Object> map, List<Component> added)
        {
            var to = new GameObject(from.name);
            to.activeSelfValue = from.activeSelfValue;
            to.tag = from.tag;
            to.layer = from.layer;
            to.placeholder = from.placeholder;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components.Skip(1))
            {
                if (c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = to;
                to.components.Add(copy);
                map[c] = copy;
                added.Add(copy);
            }
            foreach (Transform child in from.transform.children)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map, added);
                childCopy.activeSelfValue = false;
                childCopy.transform.SetParent(to.transform, false);
                childCopy.activeSelfValue = child.gameObject.activeSelfValue;
            }
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft) { ((Transform)to).CopyFrom(ft); return; }
            if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
            foreach (FieldInfo f in Placeholders.SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        internal static object Copy(object value, Dictionary<Object, Object> map, int level)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Events.UnityEventBase e:
                    {
                        var copy = (Events.UnityEventBase)Activator.CreateInstance(e.GetType());
                        foreach (var p in e.persistent) copy.persistent.Add(new KeyValuePair<Object, MethodInfo>((Object)Copy(p.Key, map, level), p.Value));
                        return copy;
                    }
                case Array a:
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, level + 1), i);
                        return copy;
                    }
            }
            Type t = value.GetType();
            if (t.IsValueType) return value;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (object item in (System.Collections.IList)value) list.Add(Copy(item, map, level + 1));
                return list;
            }
            // Nested plain objects are copied only while the level is below 8, and deeper ones
            // keep the original reference, while Unity's serializer stops at a depth of 10.
            if (t.IsSerializable && level < 8 && !(value is Delegate) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t);
                // Every instance field is copied, private ones included, while Unity copies only
                // the public or SerializeField fields of a serializable class.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(copy, Copy(f.GetValue(value), map, level + 1));
                return copy;
            }
            return value;
        }
    }
}
