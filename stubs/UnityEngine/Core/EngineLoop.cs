// The engine stand-in's player loop, for the host and the tests: run frames, run for a time, run until, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<IYieldDone> pending = new List<IYieldDone>();

        // Each frame after Update (tweens and other per-frame work of stand-ins).
        public static event Action FrameUpdate;

        // Each frame before anything else; work handed over from other threads.
        public static event Action BeforeFrame;

        // Every exception the scripts threw and the engine logged.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static bool QuitRequested { get; private set; }

        internal static void QueueDestroy(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }

        internal static void Delay(float t, Action action) { Scheduler.Delay(t, action); }

        // A web request in flight: the loop waits for it before it moves game time on.
        internal static void AddPending(IYieldDone request) { lock (pending) pending.Add(request); }

        public static void RunFrame()
        {
            WaitForPending();
            Time.BeginFrame();
            BeforeFrame?.Invoke();
            Lifecycle.RunStarts();
            Input.BeginFrame();
            // FixedUpdate at the fixed step, as many steps as game time has passed.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Lifecycle.Broadcast("FixedUpdate");
            }
            Lifecycle.Broadcast("Update");
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines();
            FrameUpdate?.Invoke();
            Lifecycle.Broadcast("LateUpdate");
            Lifecycle.PostRender();
            GUILayout.Labels.Clear();
            Lifecycle.Broadcast("OnGUI");
            Scheduler.RunEndOfFrame();
            DestroyQueued();
        }

        internal static void DestroyQueued()
        {
            while (toDestroy.Count > 0)
            {
                Object[] now = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in now) o.DestroyNow();
            }
        }

        static void WaitForPending()
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                lock (pending)
                {
                    pending.RemoveAll(p => p.IsDone);
                    if (pending.Count == 0 || DateTime.UtcNow > deadline) return;
                }
                Thread.Sleep(1);
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) RunFrame();
        }

        public static void RunSeconds(float seconds)
        {
            float until = Time.time + seconds - FrameTime / 2f;
            while (Time.time < until && !QuitRequested) RunFrame();
        }

        // Runs frames until the condition holds; false when it did not within maxSeconds of game time.
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float until = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= until || QuitRequested) return false;
                RunFrame();
            }
            return true;
        }

        // The live root objects, kept ones included, in creation order.
        public static GameObject[] RootObjects() { return GameObject.Roots().ToArray(); }

        // An existing object by path from a root ("Root/Child/Leaf"), else the first active one of that name.
        public static GameObject FindPath(string path)
        {
            string trimmed = path.Trim('/');
            // A root's name may hold slashes itself (a scene named by its path).
            foreach (GameObject root in GameObject.Roots())
            {
                if (trimmed != root.name && !trimmed.StartsWith(root.name + "/")) continue;
                Transform t = Below(root.transform, trimmed.Substring(root.name.Length));
                if (t != null) return t.gameObject;
            }
            return GameObject.sceneObjects.FirstOrDefault(g => !g.destroyed && g.name == path && g.activeInHierarchy);
        }

        // "Child/name#i/Leaf": "name#i" is the i-th (from 0) object of that name there, where a list repeats one row.
        static Transform Below(Transform t, string path)
        {
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                int hash = part.LastIndexOf('#');
                string name = hash < 0 ? part : part.Substring(0, hash);
                t = t.children.Where(c => !c.destroyed && c.gameObject.name == name).ElementAtOrDefault(hash < 0 ? 0 : int.Parse(part.Substring(hash + 1)));
                if (t == null) return null;
            }
            return t;
        }

        // The editor's part: a script put on an object with its Inspector values, as a prefab line gives them.
        public static Component AddComponent(GameObject go, Type type, string values) { return PrefabFile.Add(go, type, values); }

        // The device's app loses or gets back the focus: every script hears of it, as on the phone.
        public static void Focus(bool focus)
        {
            Lifecycle.BroadcastAll("OnApplicationFocus", focus);
            Lifecycle.BroadcastAll("OnApplicationPause", !focus);
        }

        public static void Quit()
        {
            if (QuitRequested) return;
            Lifecycle.BroadcastAll("OnApplicationQuit");
            QuitRequested = true;
        }

        // Drops every object and timer: a fresh engine for the next test.
        public static void Reset()
        {
            // Objects that OnDestroy handlers make meanwhile (a singleton looked up again) go as well.
            for (int pass = 0; pass < 4 && GameObject.sceneObjects.Count > 0; pass++)
                foreach (GameObject go in GameObject.sceneObjects.ToArray()) if (!go.destroyed) go.DestroyNow();
            GameObject.sceneObjects.Clear();
            Lifecycle.behaviours.Clear();
            Scheduler.Clear();
            toDestroy.Clear();
            lock (pending) pending.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            FrameUpdate = null;
            BeforeFrame = null;
            Time.Reset();
            SceneManagement.SceneManager.ResetScenes();
        }
    }

    public static class Time
    {
        static float time0, unscaled;
        static int frames;

        public static float time { get { return time0; } }

        public static float deltaTime { get { return FrameTime * timeScale; } }

        static float FrameTime { get { return EngineLoop.FrameTime; } }

        public static float unscaledTime { get { return unscaled; } }

        public static float unscaledDeltaTime { get { return FrameTime; } }

        public static float smoothDeltaTime { get { return deltaTime; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedTime { get; internal set; }

        public static float maximumDeltaTime { get; set; } = 0.3333f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get { return frames; } }

        // Real time is the loop's unscaled time, so a run does not depend on the machine's speed.
        public static float realtimeSinceStartup { get { return unscaled; } }

        public static float timeSinceLevelLoad { get { return time0 - levelLoadTime; } }

        internal static float levelLoadTime;

        internal static void BeginFrame()
        {
            frames++;
            time0 += deltaTime;
            unscaled += FrameTime;
        }

        internal static void Reset()
        {
            time0 = unscaled = levelLoadTime = fixedTime = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }
}
