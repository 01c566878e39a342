using UnityEngine;

namespace SoccerVR
{
    public static class UITools
    {
        /// <summary>
        /// A copy of prefab under parent, keeping its local layout and its name.
        /// </summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab, parent.transform, false);
            go.name = prefab.name;
            return go;
        }

        /// <summary>
        /// AddChild, giving the copy's component T.
        /// </summary>
        public static T AddChild<T>(this GameObject parent, GameObject prefab) where T : Component
        {
            return AddChild(parent, prefab).GetComponent<T>();
        }
    }
}
