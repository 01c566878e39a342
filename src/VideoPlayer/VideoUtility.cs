using UnityEngine;

namespace VideoPlayer
{
    public static class VideoUtility
    {
        /// <summary>
        /// Turns a rect in pixels of a frame of the given resolution into texture coordinates (0 to 1)
        /// in place. For example (960, 0, 960, 1080) in a 1920x1080 frame gives (0.5, 0, 0.5, 1).
        /// </summary>
        public static void PixelToUV(Vector2 resolution, ref Rect rect)
        {
            rect = new Rect(rect.x / resolution.x, rect.y / resolution.y, rect.width / resolution.x, rect.height / resolution.y);
        }
    }
}
