/*
 * Base component for time-code readers: it takes the video texture, a pixel read area and a day
 * offset, and hands out the decoded time through a delegate.
 */
using UnityEngine;

namespace VideoPlayer
{
    public abstract class ITimeCodec : MonoBehaviour
    {
        /// <summary>
        /// set soruce
        /// </summary>
        /// <param name="txd"></param>
        public abstract void SetSource (Texture txd);

        public abstract void ReleaseSource ();

        public abstract void SetCodecRect (Vector2 from, Vector2 size, Vector2 textureSize);

        public abstract void SetTimeOffset (long InitTime);

        public abstract void GetTime (ref System.Func<long> setter);

        public ColorFetcherType ColorFecther { get; set; }
    }
}
