using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// 实现多种投影形式包括球面和平面，适用于全景视频已经透明视频
    /// </summary>
    public abstract class IVideoRenderer : MonoBehaviour
    {
        /// <summary>
        /// set soruce
        /// </summary>
        /// <param name="txd"></param>
        public abstract void SetSource (Texture txd);

        public abstract void ReleaseSource ();

        /// <summary>
        /// 使用Vector2做参数避免Rect在Inspector中显示不便
        /// </summary>
        /// <param name="from"></param>
        /// <param name="size"></param>
        /// <param name="resolution"></param>
        public abstract void SetSlice (Vector2 from, Vector2 size, Vector2 resolution);

        /// <summary>
        /// scale is applied to the projection surface.
        /// </summary>
        public abstract void SetSize (Vector3 scale);

        /// <summary>
        /// Returns the material the renderer draws the video with.
        /// </summary>
        public abstract Material GetMaterial ();
    }
}
