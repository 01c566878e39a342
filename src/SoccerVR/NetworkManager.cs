using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Watches the network each frame; Events sends "on_status_changed" with the new reachability
    /// when it changes.
    /// </summary>
    public class NetworkManager : VRSingleton<NetworkManager>
    {
        public const string ON_STATUS_CHANGED = "on_status_changed";

        public MsgDispather<NetworkReachability> Events = new MsgDispather<NetworkReachability>();

        private NetworkReachability status;

        private void Awake()
        {
            status = Application.internetReachability;
        }

        private void Update()
        {
            NetworkReachability now = Application.internetReachability;
            if (now != status)
            {
                status = now;
                Events.DispathMsg(ON_STATUS_CHANGED, now);
            }
        }
    }
}
