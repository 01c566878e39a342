/*
 * Floating control panel that wires its trigger objects to the action callbacks, places itself in
 * front of the viewer on each show, and toggles on the video menu message. In review mode, it also
 * sets up and shows a video progress window on its first enable. Callbacks have to be assigned
 * before the panel is enabled, because they are attached only in OnEnable.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SoccerVR
{
    public class PolyControlPanel : UIWindow
    {
        #region Fields

        [HideInInspector]
        public UnityAction Recenter;
        [HideInInspector]
        public UnityAction Return;
        [HideInInspector]
        public UnityAction ShowScene;
        [HideInInspector]
        public UnityAction ShowDetailPanel;
        [HideInInspector]
        public UnityAction ShowVirtualScreen;

        [SerializeField]
        private GameObject RecenterTrigger;
        [SerializeField]
        private GameObject ReturnTriger;
        [SerializeField]
        private GameObject ShowSceneTrigger;
        [SerializeField]
        private GameObject ShowDetailPanelTrigger;
        [SerializeField]
        private GameObject ShowVirtualScreenTrigger;

        public GameObject WindowsOpen;

        public VideoProgressWindow MovieProgressPanel;
  
        bool isInit = false;
        #endregion //Fields

        #region MonoBehaviour Functions
        /// <summary>
        /// The slider is set up only on first enable. Callbacks are removed and added again on each
        /// enable, so each trigger holds one listener per callback.
        /// </summary>
        private void OnEnable()
        {
            if (!isInit)
            {
                isInit = true;
                SetUpMovieSlider();
            }
            // A null callback is skipped, and its trigger gets no click listener until an enable
            // that happens after the callback is assigned.
            if (Recenter != null)
            {
                UIHandler<UIClickHandler>.Get(RecenterTrigger).OnClick.RemoveListener(Recenter);
                UIHandler<UIClickHandler>.Get(RecenterTrigger).OnClick.AddListener(Recenter);
            }
            if (Return != null)
            {
                UIHandler<UIClickHandler>.Get(ReturnTriger).OnClick.RemoveListener(Return);
                UIHandler<UIClickHandler>.Get(ReturnTriger).OnClick.AddListener(Return);
            }
            if (ShowScene != null)
            {
                UIHandler<UIClickHandler>.Get(ShowSceneTrigger).OnClick.RemoveListener(ShowScene);
                UIHandler<UIClickHandler>.Get(ShowSceneTrigger).OnClick.AddListener(ShowScene);
            }
            if (ShowDetailPanel != null)
            {
                UIHandler<UIClickHandler>.Get(ShowDetailPanelTrigger).OnClick.RemoveListener(ShowDetailPanel);
                UIHandler<UIClickHandler>.Get(ShowDetailPanelTrigger).OnClick.AddListener(ShowDetailPanel);
            }
            if (ShowVirtualScreen != null)
            {
                UIHandler<UIClickHandler>.Get(ShowVirtualScreenTrigger).OnClick.RemoveListener(ShowVirtualScreen);
                UIHandler<UIClickHandler>.Get(ShowVirtualScreenTrigger).OnClick.AddListener(ShowVirtualScreen);
            }
        }

        private void OnDestroy()
        {

        }

        #endregion //MonoBehaviour Functions

        #region Functions
        protected override void OnHide()
        {
            
        }

        public void ShowVirtualButton(bool show)
        {
            // Calling gameObject on a GameObject returns the same object, so this shows or hides
            // the trigger itself.
            ShowVirtualScreenTrigger.gameObject.SetActive(show);
        }

        protected override void OnShow()
        {
            // Each show repositions the panel along the viewer's current gaze.
            Reset();
        }

        void SetUpMovieSlider()
        {
            // The cast to SceneFootball throws InvalidCastException if the current scene is any
            // other type.
            var scene = (SceneFootball)SceneManager.CurScene;
            if (scene.Status == LivingStatus.Review)
            {
                // A window assigned in the inspector is reused. Otherwise, one is created under
                // the scene's UI root.
                if (!MovieProgressPanel)
                {
                    MovieProgressPanel = scene.UIRoot.CreateWindow<VideoProgressWindow>();
                }
                MovieProgressPanel.VideoInstance = scene.Player.VideoInterface;
                MovieProgressPanel.OnStart();
                MovieProgressPanel.Show();
            }
        }

        public void Reset()
        {
            Vector3 dir = VRManager.Viewer.Head.forward;
            transform.forward = dir;
            // The panel faces the same way as the head. Its position is 10 units from the world
            // origin along the head's forward direction, not an offset from the head's position.
            transform.position = dir * 10f;
        }

        public override void ReceiveMessage(int msg, object param)
        {
            // WindowsOpen is optional, and an unassigned one counts as closed.
            bool windowOpen = WindowsOpen && WindowsOpen.activeInHierarchy;
            switch ((WindowMsgDef)msg)
            {
                case WindowMsgDef.VideoMenu:
                {
                    // The panel is shown only when it is inactive and WindowsOpen is not active in
                    // the hierarchy. In every other case this message hides it, so an open
                    // WindowsOpen makes the message close the panel. All other messages are
                    // ignored.
                    if (!gameObject.activeInHierarchy && !windowOpen)
                    {
                        Show();
                    }
                    else
                    {
                        Hide();
                    }
                }
                    break;
            }
        }

        #endregion //Functions
    }
}
