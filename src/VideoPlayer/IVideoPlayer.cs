using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// A video player component. Positions and durations are in milliseconds. Events carry the
    /// player: EVENT_READY, EVENT_ERROR, EVENT_FIRSTFRAME, EVENT_END, EVENT_SEEKCOMPLETE,
    /// EVENT_PAUSE, EVENT_RESUME, EVENT_BLOCK, EVENT_UNBLOCK, EVENT_FOCUS and EVENT_UNDERFOCUS.
    /// </summary>
    public abstract class IVideoPlayer : MonoBehaviour
    {
        readonly VideoEventDispather events = new VideoEventDispather();

        public VideoEventDispather Events
        {
            get { return events; }
        }

        /// <summary>
        /// Starts the video again after its last frame instead of ending.
        /// </summary>
        public bool Loop { get; set; }

        /// <summary>
        /// Plays as soon as a loaded video is ready.
        /// </summary>
        public bool AutoPlay { get; set; }

        /// <summary>
        /// True for streamasset:// and file:// addresses.
        /// </summary>
        public abstract bool IsLocalUrl { get; }

        public abstract long TotalDuration { get; }

        public abstract void Init ();

        public abstract void Load (string url);

        public abstract void Play ();

        public abstract void Pause ();

        public abstract void Resume ();

        public abstract void Stop ();

        public abstract void SeekPos (long pos);

        public abstract long CurPos ();

        public abstract PlayState CurState ();

        /// <summary>
        /// The last error code, e.g. "Error_UnsupportedFormat", "Error_TimeOut" or
        /// "Error_NetwrokNotReachable"; empty when there is none.
        /// </summary>
        public abstract string GetError ();

        /// <summary>
        /// The texture the frames are decoded into; null until the first frame.
        /// </summary>
        public abstract Texture GetTexture ();
    }
}
