using System;
using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// The player Builder makes: the media is decoded by a MediaPlayerCtrl on the same object and
    /// the decoder's callbacks become the player's events. The media is opened on the next frame
    /// after Load, so listeners added right after Load get EVENT_READY and the state reads
    /// NOT_READY until then.
    /// </summary>
    public class VideoPlayerLauncherPlayer : IVideoPlayer
    {
        MediaPlayerCtrl Decoder;
        string Url = string.Empty;
        string PendingUrl;
        string Error = string.Empty;
        bool FirstFrame;

        void Awake ()
        {
            Decoder = gameObject.AddComponent<MediaPlayerCtrl> ();
            Decoder.OnReady = () => Events.DispathMsg ("EVENT_READY", this);
            Decoder.OnVideoFirstFrameReady = () => {
                FirstFrame = true;
                Events.DispathMsg ("EVENT_FIRSTFRAME", this);
            };
            Decoder.OnEnd = () => {
                if (Loop) {
                    Decoder.Play ();
                } else {
                    Events.DispathMsg ("EVENT_END", this);
                }
            };
            Decoder.OnBufferingStart = () => Events.DispathMsg ("EVENT_BLOCK", this);
            Decoder.OnBufferingEnd = () => Events.DispathMsg ("EVENT_UNBLOCK", this);
            Decoder.OnVideoError = (msg) => {
                Error = ErrorCode (msg);
                Events.DispathMsg ("EVENT_ERROR", this);
            };
        }

        void Update ()
        {
            if (PendingUrl != null) {
                string url = PendingUrl;
                PendingUrl = null;
                Decoder.m_bAutoPlay = AutoPlay;
                Decoder.Load (url);
            }
        }

        /// <summary>
        /// Losing the application focus raises EVENT_UNDERFOCUS and getting it back EVENT_FOCUS.
        /// </summary>
        void OnApplicationFocus (bool focus)
        {
            Events.DispathMsg (focus ? "EVENT_FOCUS" : "EVENT_UNDERFOCUS", this);
        }

        /// <summary>
        /// "not a media file" is a format error; a failed request is a time-out or, with no network,
        /// an unreachable network; other messages are kept as they are.
        /// </summary>
        static string ErrorCode (string msg)
        {
            if (msg.StartsWith ("not a media file"))
                return "Error_UnsupportedFormat";
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return "Error_NetwrokNotReachable";
            if (msg.IndexOf ("timeout", StringComparison.OrdinalIgnoreCase) >= 0 || msg.IndexOf ("timed out", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Error_TimeOut";
            return msg;
        }

        public override bool IsLocalUrl {
            get { return Url.StartsWith (VideoPath.PATHPREFIX_STREAMASSET) || Url.StartsWith (VideoPath.PATHPREFIX_FILE); }
        }

        public override long TotalDuration {
            get { return Decoder.GetDuration (); }
        }

        /// <summary>
        /// Drops the loaded media and the last error.
        /// </summary>
        public override void Init ()
        {
            PendingUrl = null;
            Error = string.Empty;
            FirstFrame = false;
            Decoder.UnLoad ();
        }

        public override void Load (string url)
        {
            Init ();
            Url = url;
            PendingUrl = url;
        }

        public override void Play ()
        {
            Decoder.Play ();
        }

        public override void Pause ()
        {
            if (Decoder.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING) {
                Decoder.Pause ();
                Events.DispathMsg ("EVENT_PAUSE", this);
            }
        }

        public override void Resume ()
        {
            if (Decoder.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED) {
                Decoder.Play ();
                Events.DispathMsg ("EVENT_RESUME", this);
            }
        }

        /// <summary>
        /// Also cancels a load that has not been opened yet.
        /// </summary>
        public override void Stop ()
        {
            PendingUrl = null;
            Decoder.Stop ();
        }

        public override void SeekPos (long pos)
        {
            Decoder.SeekTo ((int)pos);
            Events.DispathMsg ("EVENT_SEEKCOMPLETE", this);
        }

        public override long CurPos ()
        {
            return Decoder.GetSeekPosition ();
        }

        public override PlayState CurState ()
        {
            return (PlayState)Enum.Parse (typeof(PlayState), Decoder.GetCurrentState ().ToString ());
        }

        public override string GetError ()
        {
            return Error;
        }

        public override Texture GetTexture ()
        {
            return FirstFrame ? Decoder.GetVideoTexture () : null;
        }
    }
}
