/*
 * Drives a curved video progress bar and seek control laid over an arc. Player events switch the
 * Play and Pause buttons and set the duration. While the video plays and no seek is pending,
 * Update redraws the fill and indicator from the player's position each frame. Gaze hover over the
 * background moves the indicator as a preview. A click turns the gaze point into a rate, seeks the
 * player there and blocks progress updates until the player reports that the seek is done. Create
 * must receive the VideoInterface before Init, which registers the listeners that OnDestroy
 * removes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using UnityEngine.Events;

namespace SoccerVR
{
    public class ArchVideoControllor : UIWindow
    {
        [SerializeField]
        private Image ProgressBar;
        [SerializeField]
        private RawImage Indicator;

        private float progressValue = 0;
        /// <summary>
        /// Only this slice of the image's fill, 0.395 to 0.605, is used; progress from 0 to 1 is
        /// mapped into it.
        /// </summary>
        private readonly Vector2 FillAmountRange = new Vector2(.395f, .605f);

        /// <summary>
        /// Indicator positions use 0.29 to 0.71 of a half-turn, which is angles from 52.2° to
        /// 127.8°.
        /// </summary>
        private readonly Vector2 IndicatorRateRange = new Vector2(.29f, .71f);

        [SerializeField]
        [Tooltip("The radius of video control panel")]
        private float VideoCircleRadius = 10400;

        bool InCaptureHandle = false;
        bool StopRunning = false;
        bool PauseRunning = false;
        
        /// <summary>
        /// Stays 1 until the first frame reports the real duration, so until then the computed
        /// progress equals the raw position.
        /// </summary>
        private float TotalDuration = 1;

        /// <summary>
        /// every LowFrencyUpdate factor update value ;
        /// </summary>
        float LowFrencyUpdate = .8f;
        public VideoPlayer.VideoInterface VideoInstance;
        public ArchLineHoverHandler UIEventHandler;
        public ArchUIEventCondition HoverEventCondition;
        public ArchUIEventCondition ClickEventCondition;
        public ArchUIEventCondition ExitCondition;
        [SerializeField]
        private ArchSliderCalculator calcuator;
        public Button Play;
        public Button Pause;
        
        public override void Create(object _videoInterface)
        {
            this.VideoInstance = _videoInterface as VideoPlayer.VideoInterface;
        }

        public void Init(ArchLineHoverHandler backgroundHover, GameObject root)
        {
            this.transform.parent = root.transform;
            this.UIEventHandler = backgroundHover;
            // Takes the sibling index of the background hover's parent, so the panel sits at that
            // position in its new parent's child order.
            this.transform.SetSiblingIndex(backgroundHover.transform.parent.GetSiblingIndex());
            // All three conditions share the same 0.2–0.8 diameter bounds and differ only in event
            // id.
            HoverEventCondition = new ArchUIEventCondition()
            {
                eventId = ArchLineHoverHandler.ON_HOVER,
                maxDiameterPoint = .8f,
                minDiameterPoint = .2f,
            };
            ClickEventCondition = new ArchUIEventCondition()
            {
                eventId = ArchLineHoverHandler.ON_CLICK,
                maxDiameterPoint = .8f,
                minDiameterPoint = .2f,
            };
            ExitCondition = new ArchUIEventCondition()
            {
                eventId = ArchLineHoverHandler.ON_EXIT,
                maxDiameterPoint = .8f,
                minDiameterPoint = .2f,
            };
            RegisterUIEvents();
            RegisterVideoEvents();

            // Starts with Play visible until the player reports its first frame or a resume.
            IdleUISetUp();

            Pause.onClick.AddListener(() => 
                { 
                    VideoInstance.VideopPlayer.Pause();
                    IdleUISetUp();
                });

            Play.onClick.AddListener(() =>
                {   
                    VideoInstance.VideopPlayer.Resume(); 
                    PlayingUISetup();
                    // Lets player-driven progress updates run again.
                    InControlProgress = false;
                });
        }

        void RegisterUIEvents()
        {
            if (UIEventHandler && UIEventHandler.EventSender != null)
            {
                this.UIEventHandler.EventSender.AddListener(HoverEventCondition, OnHover);
                this.UIEventHandler.EventSender.AddListener(ClickEventCondition, OnPointerClick);
                this.UIEventHandler.EventSender.AddListener(ExitCondition, OnPointerExit);
            }
        }

        void UnRegisterUIEvents()
        {
            if (UIEventHandler && UIEventHandler.EventSender != null)
            {
                this.UIEventHandler.EventSender.RemoveListner(HoverEventCondition, OnHover);
                this.UIEventHandler.EventSender.RemoveListner(ClickEventCondition, OnPointerClick);
                this.UIEventHandler.EventSender.RemoveListner(ExitCondition, OnPointerExit);
            }
        }

        void RegisterVideoEvents()
        {
            var v = VideoInstance.VideopPlayer;
            v.Events.AddListener("EVENT_FIRSTFRAME", firstFrameEvent);
            v.Events.AddListener("EVENT_END", EndEvent);
            v.Events.AddListener("EVENT_SEEKCOMPLETE", OnPlayerSeekComplate);
            v.Events.AddListener("EVENT_PAUSE", PauseEvent);
            v.Events.AddListener("EVENT_RESUME", ResumeEvent);
        }

        void UnRegisterVideoEvents()
        {
            var v = VideoInstance.VideopPlayer;
            // Gone once FootballPlayer.OnDetach has destroyed the player and cleared its events.
            if (v == null) return;
            v.Events.RemoveListner("EVENT_FIRSTFRAME", firstFrameEvent);
            v.Events.RemoveListner("EVENT_END", EndEvent);
            v.Events.RemoveListner("EVENT_SEEKCOMPLETE", OnPlayerSeekComplate);
            v.Events.RemoveListner("EVENT_PAUSE", PauseEvent);
            v.Events.RemoveListner("EVENT_RESUME", ResumeEvent);
        }

        void PlayingUISetup()
        {
            Pause.gameObject.SetActive(true);
            Play.gameObject.SetActive(false);
        }

        void IdleUISetUp()
        {
            Pause.gameObject.SetActive(false);
            Play.gameObject.SetActive(true);
        }

        void OnDestroy(){
            UnRegisterVideoEvents();
            UnRegisterUIEvents();
        }
        
        void firstFrameEvent(VideoPlayer.IVideoPlayer v){
            this.PlayingUISetup();
            // The first frame supplies the duration and clears the stop flag, which lets Update
            // start drawing progress.
            TotalDuration = v.TotalDuration;
            OnStartRunning();
            progressValue = 0;
        }

        void EndEvent(VideoPlayer.IVideoPlayer v){
            this.IdleUISetUp();
            // Resets only the stored progress; the bar keeps its last drawing until the next
            // playing update.
            progressValue = 0;
            return ;
        }

        void OnStartRunning()
        {
            StopRunning = false;
        }

        void OnStopRunning()
        {
            StopRunning = true;
        }

        void PauseEvent(VideoPlayer.IVideoPlayer v){
            this.IdleUISetUp();
            return;
        }

        bool InControlProgress = false;
 
        public void OnPlayerSeekComplate(VideoPlayer.IVideoPlayer v){
            // Seek finished, so Update goes back to following the player's position.
            InControlProgress = false;
        }

        void ResumeEvent(VideoPlayer.IVideoPlayer v){
            this.PlayingUISetup();
            return;
        }

        void Update()
        {
            if (StopRunning)
            {
                return;
            }

            if (PauseRunning) 
            {
                return;
            }

            if (TimeElaspe >= LowFrencyUpdate)
            {
                TimeElaspe = 0;
                if (!InCaptureHandle)
                {

                }
            }

            TimeElaspe += Time.deltaTime;

            // Skipped while a click seek is pending, so the bar stays where the user pointed.
            if (!InControlProgress){
                OnUpdateSliderValue();
            }
        }

        /// <summary>
        /// Seconds since Update last reset this counter, which happens once it reaches 0.8.
        /// </summary>
        private  float TimeElaspe = 0;

        void OnUpdateSliderValue()
        {
            if (VideoInstance.VideopPlayer == null)
                return;

            VideoPlayer.PlayState state = VideoInstance.VideopPlayer.CurState();
            // Only the playing state updates the bar; paused or stopped playback keeps the last
            // drawn value.
            if (state != VideoPlayer.PlayState.PLAYING)
                return;
            
            float cur = (float)VideoInstance.VideopPlayer.CurPos();
            // For example, position 30 of duration 120 gives 0.25, and therefore a fill of 0.395 +
            // 0.25 × 0.21 = 0.4475.
            progressValue = cur / TotalDuration;
            setFillAmount(progressValue);
            SetIndicator(progressValue);
        }

        public void OnHover(PointerEventData eventData)
        {
            // A hover with no raycast hit ends the capture state instead of moving the indicator.
            if (eventData.pointerCurrentRaycast.gameObject != null)
            {
                OnGazing(eventData.position);
                Debug.DrawLine(Camera.main.transform.position, eventData.position, Color.red);
            }
            else
                InCaptureHandle = false;
        }


        void OnGazing(Vector3 pointerposition)
        {
            // The rate comes from the circle centre shared through ArchSliderCalculator's static
            // field.
            float UIRate = ArchSliderCalculator.CalculateRateFromPoint(pointerposition);

            SetIndicator(UIRate);
            InCaptureHandle = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            InCaptureHandle = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.pointerPress != null)
            {
                // Set before seeking so Update stops overwriting the bar; OnPlayerSeekComplate or
                // the Play button clears it.
                InControlProgress = true;
                float value = ArchSliderCalculator.CalculateRateFromPoint(eventData.position);
                OnControlProgress(eventData.position);
                setFillAmount(value);
                SetIndicator(value);
                
            }
        }
        
        public void OnControlProgress(Vector3 value)
        {
            if (VideoInstance != null && VideoInstance.VideopPlayer != null)
            {
                progressValue = GetVideoSeekFromGaze(value);
                // The seek target is the player's own duration times the remapped rate, truncated
                // to a long.
                var time = (long)(VideoInstance.VideopPlayer.TotalDuration * progressValue);
                VideoInstance.VideopPlayer.SeekPos(time);
            }
        }

        private void setFillAmount(float value)
        {
            var InFillAmount = RangeCalculate(value, FillAmountRange);
            // The clamp keeps the fill inside its slice even for values outside 0–1.
            this.ProgressBar.fillAmount = Mathf.Clamp(InFillAmount, FillAmountRange.x, FillAmountRange.y);
        }

        /**
         * value is (0 -1)
        */
        private void SetIndicator(float value)
        {
            float fromValue = RangeCalculate(value, IndicatorRateRange);
            float angle = fromValue * 180;
            // Rotates a leftward vector of length VideoCircleRadius about Z. Value 0.5 maps to
            // 90°, which after the y flip lands straight up at (0, 10400). Value 0 maps to 52.2°
            // and lands at about (-6375, 8216).
            var arrow = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.left * VideoCircleRadius;

            this.Indicator.transform.localPosition = new Vector3(arrow.x, -arrow.y, arrow.z);

            // Adds 90° to the tilt that SetAlignCircleTangent derives from the indicator's
            // direction from the circle centre.
            calcuator.SetAlignCircleTangent(this.Indicator.transform, 90);
        }

        private float RangeCalculate(float value, Vector2 range)
        {
            // Linear map from 0–1 into the range: 0.5 into 0.29–0.71 gives 0.5, and 0 gives 0.29.
            var InFillAmount = value * (range.y - range.x) + range.x;
            return InFillAmount;
        }

        private float GetVideoSeekFromGaze(Vector3 value)
        {
            float arrow = ArchSliderCalculator.CalculateRateFromPoint(value);
            // Inverse of RangeCalculate for the indicator range, clamped to 0–1: a rate of 0.5
            // gives 0.5, and 0.29 or below gives 0.
            arrow = (arrow - IndicatorRateRange.x) / (IndicatorRateRange.y - IndicatorRateRange.x);
            return Mathf.Clamp01(arrow);
        }

        protected override void OnHide()
        {
        }

        protected override void OnShow()
        {
        }
    }
}
