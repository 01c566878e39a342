using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// Shows a 180° equirectangular video on the front half of the sphere.
    /// </summary>
    public class VideoRendererSphere180 : VideoRendererSphere360
    {
        /// <summary>
        /// The frame covers the middle half of the 360° longitudes: u runs from -90° to 90°.
        /// </summary>
        protected override Vector3 Project (Vector2 uv)
        {
            return base.Project (new Vector2 (0.25f + uv.x * 0.5f, uv.y));
        }
    }
}
