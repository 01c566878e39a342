using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Where a window sits under its parent.
    /// </summary>
    public class UIConfig
    {
        public Vector3 LocalPos;
        public Vector3 LocalEuler;
        public Vector3 LocalScale;
    }
}
