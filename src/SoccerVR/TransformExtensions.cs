/*
 * Adds a search by name over a Transform's whole subtree.
 */
using UnityEngine;

namespace SoccerVR
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first object named name below parent, depth first, or null.
        /// </summary>
        public static Transform FindChildRecursively(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                // Each child's subtree is searched before its next sibling, so a deep match under
                // an earlier child wins over a shallow one under a later child.
                Transform found = child.FindChildRecursively(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
