/*
 * Cycles an Image through a list of sprites while playing. It picks the frame from total elapsed
 * time rather than counting frames, so a slow frame skips ahead instead of slowing the animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
    /// <summary>
    /// Plays frames on its Image, frameTime seconds each, looping; Stop shows the first frame.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class SpriteAnimation : MonoBehaviour
    {
        public List<Sprite> frames = new List<Sprite>();
        public float frameTime = 0.05f;

        private bool playing;
        private float time;

        public void Play()
        {
            playing = true;
            time = 0f;
        }

        public void Stop()
        {
            playing = false;
            Show(0);
        }

        private void Update()
        {
            if (!playing || frames.Count == 0)
            {
                return;
            }
            time += Time.deltaTime;
            // With frameTime 0.05 and 4 frames, time 0.23 gives 4.6, cut to 4, and 4 mod 4 is
            // frame 0.
            Show((int)(time / frameTime) % frames.Count);
        }

        private void Show(int frame)
        {
            if (frame < frames.Count)
            {
                GetComponent<Image>().sprite = frames[frame];
            }
        }
    }
}
