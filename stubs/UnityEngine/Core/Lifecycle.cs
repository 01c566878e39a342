// Engine stand-in internals: Awake, OnEnable, Start, OnDisable and OnDestroy in the engine's order; OnPostRender after a camera's frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.asset) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enabledOnce)
            {
                mb.enabledOnce = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            var all = go.SelfAndDescendants().Where(g => g.activeSelfValue || g == go).ToList();
            foreach (GameObject g in all)
            {
                if (g != go && !g.activeInHierarchy && active) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (active) Activate(mb);
                    else Deactivate(mb, true);
                }
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) Scheduler.Stop(mb, c => true);
            if (mb.enabledOnce)
            {
                mb.enabledOnce = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Activate(mb);
            else Deactivate(mb, false);
        }

        internal static void Destroying(Component c, bool wasActive)
        {
            if (!(c is MonoBehaviour mb)) return;
            Deactivate(mb, true);
            Scheduler.CancelInvoke(mb, null);
            if (mb.awoken) Messages.Call(mb, "OnDestroy");
            behaviours.Remove(mb);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                object r = Messages.Call(mb, "Start");
                if (r is System.Collections.IEnumerator e && mb.isActiveAndEnabled) Scheduler.Start(mb, e, "Start");
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && Messages.Has(mb.GetType(), message)) Messages.Call(mb, message);
        }

        // After its frame each enabled camera gives OnPostRender to the scripts of its object.
        internal static void PostRender()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && Messages.Has(mb.GetType(), "OnPostRender")
                    && mb.gameObject.components.OfType<Camera>().Any(c => c.enabled)) Messages.Call(mb, "OnPostRender");
        }

        internal static void BroadcastAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && Messages.Has(mb.GetType(), message)) Messages.Call(mb, message);
        }

        internal static void BroadcastAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed) Messages.Send(mb, message, arg);
        }
    }
}
