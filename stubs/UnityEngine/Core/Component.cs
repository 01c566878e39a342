// Stand-in for UnityEngine.Component and Behaviour (engine stand-in, not Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } internal set { go = value; } }

        public Transform transform { get { return go?.transform; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public bool CompareTag(string tag) { return go.tag == tag; }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(string type) { return go.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }

        public Component[] GetComponents(Type type) { return go.GetComponents(type); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public void GetComponents<T>(List<T> results) { go.GetComponents(results); }

        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }

        public Component GetComponentInChildren(Type t, bool includeInactive) { return go.GetComponentInChildren(t, includeInactive); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(List<T> results) { go.GetComponentsInChildren(results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { go.GetComponentsInChildren(includeInactive, results); }

        public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }

        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return go.GetComponentsInChildren(t, includeInactive); }

        public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }

        public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole GameObject; Unity refuses that with
            // an error and leaves the object in place.
            if (this is Transform) { go.DestroyNow(); return; }
            Lifecycle.Destroying(this, go.activeInHierarchy);
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        [NonSerialized] bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && !destroyed) Lifecycle.EnabledChanged(mb, value);
            }
        }

        internal void SetEnabledSilently(bool value) { enabledValue = value; }

        public bool isActiveAndEnabled { get { return !destroyed && enabledValue && go != null && go.activeInHierarchy; } }
    }
}
