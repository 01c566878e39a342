using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Base of the viewer's one-per-type components. Instance is made on first use, on an object
    /// named after T that is kept across scenes, except while the application is quitting: then it
    /// is null, so code running in OnDisable/OnDestroy at exit does not build a new one.
    /// </summary>
    public class VRSingleton<T> : MonoBehaviour where T : VRSingleton<T>
    {
        private static T instance;

        public static bool IsAppQuitting { get; private set; }

        public static T Instance
        {
            get
            {
                if (instance == null && !IsAppQuitting)
                {
                    Create();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the instance now, or keeps the one that exists.
        /// </summary>
        public static void Create()
        {
            if (instance != null)
            {
                return;
            }
            GameObject go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            instance = go.AddComponent<T>();
        }

        /// <summary>
        /// Destroys the instance and its object; the next Instance makes a new one.
        /// </summary>
        public static void Destroy()
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
            instance = null;
        }

        protected virtual void OnApplicationQuit()
        {
            IsAppQuitting = true;
        }
    }
}
