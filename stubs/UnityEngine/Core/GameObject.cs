// Stand-in for UnityEngine.GameObject (engine stand-in, not Unity): components, activation, placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        // Made from a placeholder (a scene's root, a prefab, or a child of one): blank children and components on demand.
        internal bool placeholder;
        // A prefab asset: not in the scene, its scripts get no messages until it is instantiated.
        internal bool asset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object starts with a RectTransform here, unlike Unity, where a new GameObject
            // gets a plain Transform.
            var t = new RectTransform();
            t.gameObject = this;
            this.components.Add(t);
            sceneObjects.Add(this);
            foreach (Type c in components) AddComponent(c);
        }

        internal static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name);
            sceneObjects.Remove(go);
            go.asset = true;
            go.placeholder = true;
            return go;
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool isStatic { get; set; }

        /// <summary>
        /// This is always the active scene in this stub, unlike Unity, where it is the scene the
        /// object belongs to.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive) Lifecycle.ActiveChanged(this, isActive);
        }

        /// <summary>
        /// Only this object's own state is set, unlike Unity's SetActiveRecursively, which also
        /// sets the active state of each descendant.
        /// </summary>
        public void SetActiveRecursively(bool state) { SetActive(state); }

        public Component AddComponent(Type componentType) { return AddComponent(componentType, null); }

        // deserialize sets the Inspector's values and names the references it leaves empty.
        internal Component AddComponent(Type componentType, Func<Component, ICollection<string>> deserialize)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && !needed.IsAbstract && GetComponentNoCreate(needed) == null) AddComponent(needed);
            // The Inspector's values first: a reference they give, or leave empty, gets no blank.
            ICollection<string> keepEmpty = deserialize?.Invoke(c);
            if (placeholder) Placeholders.FillFields(c, keepEmpty);
            if (placeholder && c is UI.Selectable blank) blank.MakeBlank();
            Lifecycle.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className) { return AddComponent(TypeFinder.Find(className)); }

        internal Component GetComponentNoCreate(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        internal Component PlaceholderComponent(Type type)
        {
            Component c = GetComponentNoCreate(type);
            if (c == null && placeholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                c = PrefabFile.AddListed(this, type) ?? AddComponent(type);
            return c;
        }

        /// <summary>
        /// On an object made from a placeholder, a missing component is added as a blank instead of
        /// giving null. Unity's GetComponent never adds a component and gives null.
        /// GetComponentInChildren does the same here, and GetComponentInParent does it for engine
        /// types.
        /// </summary>
        public Component GetComponent(Type type) { return PlaceholderComponent(type); }

        public T GetComponent<T>() { return (T)(object)PlaceholderComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            Type t = TypeFinder.Find(type);
            return t == null ? null : GetComponent(t);
        }

        public bool TryGetComponent<T>(out T component) { component = (T)(object)GetComponentNoCreate(typeof(T)); return component != null; }

        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendants())
                    yield return go;
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy && !asset) continue;
                Component c = go.GetComponentNoCreate(type);
                if (c != null) return c;
            }
            return PlaceholderComponent(type);
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            foreach (GameObject go in SelfAndDescendants())
                if (includeInactive || go.activeInHierarchy || asset) found.AddRange(go.GetComponents(type));
            return found.ToArray();
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponentNoCreate(type);
                if (c != null) return c;
            }
            // A blank engine component (a Canvas, a Mask) stands in for the scene's missing art; a script above is not made up.
            return type.Assembly == typeof(GameObject).Assembly ? PlaceholderComponent(type) : null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy || asset) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options argument is ignored, and each object is sent DontRequireReceiver. So no
            // error is logged when nothing receives the message, unlike Unity with
            // RequireReceiver.
            foreach (GameObject go in SelfAndDescendants().ToArray())
                if (go.activeInHierarchy) go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here too, so a message with no receiver logs no
            // error, unlike Unity with RequireReceiver.
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.FindExisting(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return sceneObjects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> Roots() { return sceneObjects.Where(g => !g.destroyed && g.transform.parent == null).ToArray(); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return sceneObjects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return sceneObjects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray(); }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // The object gets only a new Mesh named after the type and a MeshRenderer. Unity also
            // builds the shape's mesh and adds a collider.
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            return go;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray().Reverse()) Lifecycle.Destroying(c, wasActive);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            // Destroyed first, so a child left active under an inactive parent does not wake as a root.
            destroyed = true;
            transform.SetParent(null);
            foreach (Component c in components) c.destroyed = true;
            sceneObjects.Remove(this);
        }
    }
}
