// Stand-in for UnityEngine.Object (engine stand-in, not Unity): names, ids, destruction, cloning.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public partial class Object
    {
        static int nextId;
        [NonSerialized] int instanceId = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;

        public string name
        {
            // A destroyed component gives its own stored name here, which stays unset while the
            // setter writes to the game object; Unity instead throws a MissingReferenceException
            // when the name of a destroyed object is read.
            get { return this is Component c && !c.destroyed && c.gameObject != null ? c.gameObject.name : objName; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }

        public override int GetHashCode() { return instanceId; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) EngineLoop.Delay(t, () => Destroy(obj));
            else EngineLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            // The allowDestroyingAssets flag is ignored, so an asset is destroyed either way,
            // while Unity refuses to destroy an asset unless that flag is true.
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, false, null); }

        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, t => { t.position = position; t.rotation = rotation; }); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, t => { t.position = position; t.rotation = rotation; }); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        static Object Clone(Object original, Transform parent, bool worldStays, Action<Transform> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // This is a shallow copy, so an array or List field is shared with the original,
                // while Unity's Instantiate gives the clone its own copies of serialized fields.
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceId = ++nextId;
                copy.objName = original.name + "(Clone)";
                copy.AfterClone();
                return copy;
            }
            GameObject clone = ObjectCloner.CloneHierarchy(go, parent, worldStays, place);
            if (original is GameObject) return clone;
            int index = Array.IndexOf(go.components.ToArray(), (Component)original);
            return clone.components[index];
        }

        internal virtual void AfterClone() { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.sceneObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
