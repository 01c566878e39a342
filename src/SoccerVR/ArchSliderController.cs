/*
 * Switches a curved UI panel between a resting view, which shows the score window, and a hover
 * view, which shows the event lines and video controls. Init wires the score window and the two
 * event-line windows to one ArchLineEventHandler. It then subscribes to the background hover
 * handler and the scene's slot switch, and parks each part under ShowStage or HiddenStage.
 * Hovering and exiting swap those parents and fire the Animator's "ShowOther" trigger.
 * DoLoadVideoControl adds the video controls afterwards, and OnSwitch shows, hides and
 * reconfigures the panel for each camera slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using UnityEngine.Events;
using VideoPlayer;

namespace SoccerVR
{
    public class ArchSliderController : UIWindow
    {
        /// <summary>
        /// init looks up children named "HostArchEventLine" and "VistorArchEventLine" under this
        /// object.
        /// </summary>
        public GameObject EventWindows;
        /*eventPointWindow's parents*/
        ArchEventLineWindow HostEventWindow;
        ArchEventLineWindow VistorEventWindow;

        public ArchSliderScoreWindow ScoreWindow;

        ArchLineEventHandler EventHandler;
        public ArchLineHoverHandler BackgroundHover;

        public ArchVideoControllor VideoController;
        CanvasGroup ScoreWindowCG;
        CanvasGroup VideoControllerCG;
        CanvasGroup EventWindowsCG;

        [SerializeField]
        private Transform ShowStage;
        
        [SerializeField]
        private Transform HiddenStage;
        
        private UnityEngine.Animator StageController;

        /// <summary>
        /// Keeps the "ShowOther" trigger from firing on every hover event while the pointer stays.
        /// </summary>
        private bool InHover;

        public void Init(ArchLineEventHandler handler)
        {
            this.EventHandler = handler;
            init();
        }

        private void init()
        {
            // The hover handlers use this Animator, so init must run before any hover arrives.
            StageController = GetComponent<Animator>();

            // With no handler from Init, this uses the one on this object and initialises it here;
            // a handler that is passed in is not initialised here.
            if (!EventHandler)
            {
                EventHandler = gameObject.GetComponent<ArchLineEventHandler>();
                EventHandler.Init();
            }

            if (ScoreWindow)
            {
                ScoreWindow.Init(EventHandler);
                ScoreWindowCG = ScoreWindow.GetComponent<CanvasGroup>();
            }
            
            if (EventWindows)
            {
                HostEventWindow = EventWindows.transform.FindChild("HostArchEventLine").GetComponent<ArchEventLineWindow>();
                HostEventWindow.Init(EventHandler, ArchEventLineWindow.ArchLineTypeEnum.Host);
            }
            
            if (EventWindows)
            {
                VistorEventWindow = EventWindows.transform.FindChild("VistorArchEventLine").GetComponent<ArchEventLineWindow>();
                VistorEventWindow.Init(EventHandler, ArchEventLineWindow.ArchLineTypeEnum.Vistor);
            }

            // Hover and exit on the background drive the view swap below.
            BackgroundHover.EventSender.AddListener(ArchUIEventCondition.DafaultHover(), OnHover);
            BackgroundHover.EventSender.AddListener(ArchUIEventCondition.DefaultOnExit(), OnPointerExit);

            SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);

            // Starting (resting) view: event windows hidden and the score window's parent shown.
            if (EventWindows) EventWindows.transform.SetParent(HiddenStage);
            if (ScoreWindow) ScoreWindow.transform.parent.SetParent(ShowStage);
        }

        private void OnHover(PointerEventData data)
        {
            if (!InHover)
            {
                StageController.SetTrigger("ShowOther");
                InHover = true;
            }
            
            // Reparenting repeats on every hover event; only the trigger is guarded.
            if (EventWindows) EventWindows.transform.SetParent(ShowStage);
            if (VideoController)
            {
                VideoController.SetParent(ShowStage);
                VideoController.Show();
                VideoController.SetAsFirstSibling();
            }
            if (ScoreWindow)
                ScoreWindow.transform.SetParent(HiddenStage);
        }

        private void OnPointerExit(PointerEventData data)
        {
            InHover = false;
           
            if (EventWindows) EventWindows.transform.SetParent(HiddenStage);
            if (VideoController)
            {
                VideoController.SetParent(HiddenStage);
                VideoController.Hide();
            }

            if (ScoreWindow) ScoreWindow.transform.SetParent(ShowStage);
            // Exit fires the same "ShowOther" trigger, with no guard, to animate back.
            StageController.SetTrigger("ShowOther");
        }

        public void DoLoadVideoControl(VideoInterface player)
        {
            // The window receives the player through Create. Init then sets its parent to this
            // object again and hooks it to BackgroundHover, so the move to HiddenStage must come
            // after Init.
            VideoController = scene.UIRoot.CreateWindow<ArchVideoControllor>(player);
            VideoController.SetParent(transform);
            VideoController.SetAsFirstSibling();
            VideoController.Init(BackgroundHover, this.gameObject);

            VideoControllerCG = VideoController.GetComponent<CanvasGroup>();

            if (VideoController)
            {
                VideoController.SetParent(HiddenStage);
                VideoController.SetAsLastSibling();
            }
            VideoController.Hide();
        }

        void OnSwitch(object msg)
        {
            var arg = msg as Event_OnSwitchArgs;
            // Ignores messages that are not Event_OnSwitchArgs or that have no current slot.
            if (arg == null || arg.cur == null) return;

            var name = string.Empty;
            switch (arg.cur.VisualBackgroundType)
            {
                // Public slots hide the panel and skip the config lookup.
                case VisualBackgroundType.Public:
                    this.Hide();
                    return;
                case VisualBackgroundType.SlideCamera:
                    name = Enum.GetName(typeof(VisualBackgroundType), arg.cur.VisualBackgroundType);
                    break;
                case VisualBackgroundType.Spidercam:
                    name = Enum.GetName(typeof(VisualBackgroundType), arg.cur.VisualBackgroundType);
                    break;

                case VisualBackgroundType.ArmLeft:
                    name = "MovingCam";
                    break;

                case VisualBackgroundType.ArmRight:
                    name = "MovingCam";
                    break;
            }
            Show();
            // The config key is name + "_ArchSlider". For example, ArmLeft and ArmRight both give
            // "MovingCam_ArchSlider" and Spidercam gives "Spidercam_ArchSlider". A type not listed
            // above leaves name empty and gives "_ArchSlider".
            UIConfig FinalConfig = scene.Config.GetWindowConfig(string.Format("{0}_{1}", name, "ArchSlider"));
            AppliedFrom(FinalConfig);
        }

        protected override void OnHide()
        {
        }

        protected override void OnShow()
        {
        }
    }
}
