using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// One video instance as Builder assembles it: the root object with the player, the renderer
    /// and the time codec on it or below it, and an optional picture-in-picture screen.
    /// </summary>
    public class VideoInterface
    {
        public VideoInterface(GameObject obj, IVideoPlayer player, IVideoRenderer renderer, ITimeCodec timeCodec)
        {
            gameObject = obj;
            VideopPlayer = player;
            VideoRenderer = renderer;
            VideoTimeCodec = timeCodec;
        }

        public GameObject gameObject { get; private set; }

        public IVideoPlayer VideopPlayer { get; set; }

        public IVideoRenderer VideoRenderer { get; set; }

        public ITimeCodec VideoTimeCodec { get; set; }

        /// <summary>
        /// The picture-in-picture screen (a UGUI window or a mesh), or null.
        /// </summary>
        public IVideoRenderer VitrualScreen { get; set; }
    }
}
