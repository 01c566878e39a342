// Stand-in for UnityEngine.SceneManagement (engine stand-in, not Unity): a scene is a placeholder root named after it.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }

        public int buildIndex { get; internal set; }

        public bool isLoaded { get { return handle != 0; } }

        public bool IsValid() { return handle != 0; }

        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.Roots().Where(g => !g.keepOnLoad).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }

        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }

        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }

        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        static Scene active;
        static int handles;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return active.isLoaded ? 1 : 0; } }

        /// <summary>
        /// Always 0 here; Unity counts the scenes in the build settings.
        /// </summary>
        public static int sceneCountInBuildSettings { get { return 0; } }

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Ignores the index; Unity returns the loaded scene at that index.
        /// </summary>
        public static Scene GetSceneAt(int index) { return active; }

        public static Scene GetSceneByName(string name) { return active.name == name ? active : default(Scene); }

        /// <summary>
        /// Never changes the active scene here, unlike Unity, which makes the given loaded scene
        /// active.
        /// </summary>
        public static bool SetActiveScene(Scene scene) { return scene == active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene("Scene" + sceneBuildIndex); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        // Drops every object not kept by DontDestroyOnLoad and builds the scene's root as a placeholder.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Loads at once and replaces the active scene even in Additive mode, while Unity
            // finishes LoadScene in the next frame and leaves the old scene active after an
            // additive load.
            Scene old = active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in GameObject.Roots())
                    if (!root.keepOnLoad) Object.DestroyImmediate(root);
                if (old.isLoaded) sceneUnloaded?.Invoke(old);
            }
            active = new Scene { handle = ++handles, name = sceneName, buildIndex = -1 };
            Time.levelLoadTime = Time.time;
            var sceneRoot = new GameObject(sceneName);
            sceneRoot.placeholder = true;
            sceneLoaded?.Invoke(active, mode);
            activeSceneChanged?.Invoke(old, active);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync("Scene" + sceneBuildIndex, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            EngineLoop.Delay(0f, () => { LoadScene(sceneName, mode); op.Complete(); });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); op.Complete(); return op; }

        internal static void ResetScenes()
        {
            active = default(Scene);
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }
    }
}
