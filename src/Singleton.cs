using UnityEngine;

/// <summary>
/// Base of the app's one-per-type components. Instance is the live component of T: the cached one,
/// else one already in the scene, else a new object named after T that is kept across scenes.
/// Subclasses have their own Awake/Start/OnDestroy, so nothing here relies on the base's messages.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so it is looked up or made again.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    // AddComponent runs T's Awake before it returns.
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Makes the instance now (or finds the existing one), so it is ready right after this call.
    /// </summary>
    public static T Create()
    {
        return Instance;
    }
}
