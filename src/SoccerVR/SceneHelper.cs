using System.Collections;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Network steps of a scene's Wait.
    /// </summary>
    public static class SceneHelper
    {
        /// <summary>
        /// Ends once the network is reachable; while it is not, the no-network dialog asks to try
        /// again.
        /// </summary>
        public static IEnumerator RequireNetwork()
        {
            while (Application.internetReachability == NetworkReachability.NotReachable)
            {
                bool retry = false;
                VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.NoNetWorkError), () => { retry = true; }, null, string.Empty, string.Empty, GlobalUIIcon.NoNetwrok);
                while (!retry)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// RequireNetwork, then on mobile data the viewer is asked first: Ignore goes on, Cancel
        /// goes back to the welcome scene (and this step never ends).
        /// </summary>
        public static IEnumerator RequireNetwrokAndAskForCarrierData()
        {
            yield return RequireNetwork();
            if (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                yield break;
            }
            bool answered = false;
            VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.NoWifiWarning),
                () => { answered = true; },
                () => { BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome"); },
                Localization.Get(R.Lang.Ignore), Localization.Get(R.Lang.Cancel), GlobalUIIcon.NoNetwrok);
            while (!answered)
            {
                yield return null;
            }
        }
    }
}
