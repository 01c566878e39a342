using UnityEngine;

/// <summary>
/// Like Singleton&lt;T&gt;, but the instance belongs to its scene: Instance is the cached component
/// of T, else one already in the scene, else a new object named after T, which is not kept across
/// scene loads and so is destroyed with the scene. A destroyed instance is looked up or made again.
/// </summary>
public class Singleton_Des<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    // AddComponent runs T's Awake before it returns.
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
