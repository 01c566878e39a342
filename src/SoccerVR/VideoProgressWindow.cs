/*
 * Ties a Slider to the player of a VideoInterface. Update writes the played fraction to the slider
 * and "cur/total" to the time text each frame, and OnSeek turns slider changes into seeks. The
 * following flag marks Update's own writes, so the onValueChanged they raise does not seek back.
 * Until a player is set, nothing moves.
 */
using UnityEngine;
using UnityEngine.UI;
using VideoPlayer;

namespace SoccerVR
{
    /// <summary>
    /// Progress of a replay: the slider and the time text follow the player, and moving the
    /// slider seeks there. OnStart wires the slider; Create(videoInterface) does both.
    /// </summary>
    public class VideoProgressWindow : UIWindow
    {
        [SerializeField]
        private Slider progress;
        [SerializeField]
        private Text time;

        private VideoInterface videoInstance;
        private bool started;
        private bool following;

        public VideoInterface VideoInstance
        {
            set { videoInstance = value; }
        }

        public override void Create(object videoInterface)
        {
            VideoInstance = videoInterface as VideoInterface;
            OnStart();
        }

        public void OnStart()
        {
            if (started)
            {
                return;
            }
            // started keeps OnSeek from being added twice when both Create and OnStart run.
            started = true;
            progress.onValueChanged.AddListener(OnSeek);
        }

        private void OnSeek(float value)
        {
            if (following || videoInstance == null || videoInstance.VideopPlayer == null)
            {
                return;
            }
            // The slider value is a fraction of the length: 0.25 of a TotalDuration of 600000
            // seeks to 150000.
            videoInstance.VideopPlayer.SeekPos((long)(value * (float)videoInstance.VideopPlayer.TotalDuration));
        }

        private void Update()
        {
            if (videoInstance == null || videoInstance.VideopPlayer == null)
            {
                return;
            }
            float total = (float)videoInstance.VideopPlayer.TotalDuration;
            float cur = (float)videoInstance.VideopPlayer.CurPos();
            following = true;
            // A total of 0 shows 0 instead of dividing by zero.
            progress.value = total > 0f ? cur / total : 0f;
            following = false;
            time.text = string.Format("{0}/{1}", Format(cur), Format(total));
        }

        /// <summary>
        /// Milliseconds as mm:ss.
        /// </summary>
        private static string Format(float ms)
        {
            // 125400 ms gives s = 125, shown as "02:05". Minutes are not wrapped into hours, so
            // 3600000 shows "60:00".
            int s = (int)(ms / 1000f);
            return string.Format("{0:00}:{1:00}", s / 60, s % 60);
        }

        protected override void OnShow()
        {
        }

        protected override void OnHide()
        {
        }
    }
}
