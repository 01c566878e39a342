using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The handler T of an object, added on first use.
    /// </summary>
    public static class UIHandler<T> where T : Component
    {
        public static T Get(GameObject go)
        {
            T handler = go.GetComponent<T>();
            if (handler == null)
            {
                handler = go.AddComponent<T>();
            }
            return handler;
        }
    }
}
