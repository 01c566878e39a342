using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// Shows a 180° video in octahedral projection on the front half of the sphere: the frame is
    /// the front half of an octahedron unfolded into a square, turned 45° so that the frame centre
    /// is straight ahead and its corners are up, right, down and left.
    /// </summary>
    public class VideoRendererSemiShereOtc : VideoRendererSphere360
    {
        /// <summary>
        /// For example the corner (1, 1) looks straight up and (1, 0) straight right.
        /// </summary>
        protected override Vector3 Project (Vector2 uv)
        {
            float a = uv.x * 2 - 1, b = uv.y * 2 - 1;
            float x = (a - b) / 2, y = (a + b) / 2;
            return new Vector3 (x, y, 1 - Mathf.Abs (x) - Mathf.Abs (y)).normalized;
        }
    }
}
