using System.Collections.Generic;
using UnityEngine;

namespace CommonSoft
{
    public static class UnityAssisstant
    {
        /// <summary>
        /// Adds the T components of obj and of all its children, active or not, to list.
        /// </summary>
        public static void GetComponentRecursively<T>(GameObject obj, List<T> list) where T : Component
        {
            list.AddRange(obj.GetComponentsInChildren<T>(true));
        }
    }
}
