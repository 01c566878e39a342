using System;
using System.Collections;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Loads the viewer's scenes by name and runs their scripts (see BaseScene). A Goto while a
    /// load is running replaces it. The scene's script is looked up on the scene's root objects.
    /// </summary>
    public class SceneManager : VRSingleton<SceneManager>
    {
        internal static BaseScene current;

        public static IScene CurScene
        {
            get { return current; }
        }

        public static bool IsLoading { get; private set; }

        public static void Goto(string sceneName, Type sceneType, object bundle)
        {
            Instance.StopAllCoroutines();
            Instance.StartCoroutine(Load(sceneName, sceneType, bundle));
        }

        /// <summary>
        /// The back key: the current scene decides (OnSceneReturn).
        /// </summary>
        public static void Return()
        {
            if (current != null)
            {
                current.RunSceneReturn();
            }
        }

        /// <summary>
        /// Unloads the current scene, if any, and forgets it.
        /// </summary>
        public static void UnloadCurrent()
        {
            if (current != null)
            {
                BaseScene scene = current;
                current = null;
                scene.RunUnload();
            }
        }

        private static IEnumerator Load(string sceneName, Type sceneType, object bundle)
        {
            IsLoading = true;
            UnloadCurrent();
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            {
                current = root.GetComponent(sceneType) as BaseScene;
                if (current != null)
                {
                    break;
                }
            }
            current.RunPreload(bundle);
            yield return current.Wait();
            current.RunLoaded();
            IsLoading = false;
        }
    }
}
