using UnityEngine;
using RallaLia.ResourceManage;

namespace RallaLia.UI
{
    public static class UITools
    {
        /// <summary>
        /// Instantiates prefab under parent (at the top level when parent is null), keeping its
        /// local layout. The copy keeps the prefab's name, so GameObject.Find by that name finds it.
        /// </summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab, parent == null ? null : parent.transform, false);
            go.name = prefab.name;
            return go;
        }

        /// <summary>
        /// AddChild with the prefab loaded through VRResourceManager.
        /// </summary>
        public static GameObject AddChildFromRes(GameObject parent, NormalResource res)
        {
            return AddChild(parent, VRResourceManager.Instance.Load(res) as GameObject);
        }
    }
}
