using UnityEngine;
using RallaLia.UI;

namespace RallaLia
{
    /// <summary>
    /// The VR rig as the scripts see it: the head is the main camera, which the VR SDK turns with the
    /// wearer's head, and the eyes are the head's child cameras named Left and Right.
    /// </summary>
    public static class VrInterface
    {
        public static Camera GetMainCamera()
        {
            return Camera.main;
        }

        public static GameObject GetHead()
        {
            return GetMainCamera().gameObject;
        }

        public static Quaternion GetHeadRotation()
        {
            return GetHead().transform.rotation;
        }

        /// <summary>
        /// Null when the rig has no left eye camera.
        /// </summary>
        public static Camera GetLeftCamera()
        {
            return GetEyeCamera("Left");
        }

        /// <summary>
        /// Null when the rig has no right eye camera.
        /// </summary>
        public static Camera GetRightCamera()
        {
            return GetEyeCamera("Right");
        }

        static Camera GetEyeCamera(string side)
        {
            Camera head = GetMainCamera();
            foreach (Camera cam in head.GetComponentsInChildren<Camera>())
            {
                if (cam != head && cam.name.Contains(side))
                {
                    return cam;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes the way the wearer now faces the new forward: the head's yaw goes back to zero.
        /// </summary>
        public static void Recenter()
        {
            Transform head = GetHead().transform;
            Vector3 angles = head.localEulerAngles;
            head.localRotation = Quaternion.Euler(angles.x, 0f, angles.z);
        }

        /// <summary>
        /// Leaves for the launcher app: tells it, goes back to the splash scene and closes.
        /// </summary>
        public static void DoExitToLauncher()
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.UNITY_BACKTO_MANAGER);
            ContextManager.Instance.BackToSplash();
            PluginInterface.CloseApplication();
        }
    }
}
