using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's VR rig: the user-control bar and the viewer's head.
    /// </summary>
    public static class VRManager
    {
        public static UserControl UserCtrl
        {
            get { return VRSingleton<UserControl>.Instance; }
        }

        public static ViewerRig Viewer
        {
            get { return VRSingleton<ViewerRig>.Instance; }
        }

        /// <summary>
        /// Which buttons of the user-control bar a scene offers: reset (recenter the view) and
        /// return.
        /// </summary>
        public class UserControl : VRSingleton<UserControl>
        {
            public bool ResetActive { get; private set; }

            public bool ReturnActive { get; private set; }

            public void SetResetActive(bool active)
            {
                ResetActive = active;
            }

            public void SetReturnActive(bool active)
            {
                ReturnActive = active;
            }
        }

        /// <summary>
        /// Head is the main camera's transform, or the rig's own when there is no camera.
        /// </summary>
        public class ViewerRig : VRSingleton<ViewerRig>
        {
            public Transform Head
            {
                get
                {
                    Camera cam = Camera.main;
                    return cam != null ? cam.transform : transform;
                }
            }
        }
    }
}
