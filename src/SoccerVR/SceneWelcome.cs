/*
 * Loads the welcome scene. Wait requires the network and pulls the welcome data, OnLoaded turns on
 * the reset and return controls and shows the welcome window, and OnUnload turns both controls
 * off.
 */
using System.Collections;
using System.Collections.Generic;

using SoccerVR;

using UnityEngine;
using LitJson;
using SoccerVR.MiniJSON;

namespace SoccerVR
{
    public class SceneWelcome:BaseScene<SceneWelcome>
    {
        public override IEnumerator Wait()
        {
            yield return SceneHelper.RequireNetwork();
            yield return VRData.Instance.WaitForPullData(new string[] 
            { 
                "Data/WelcomeData" 
            });
        }

        protected override void OnLoaded()
        {
            VRManager.UserCtrl.SetResetActive(true);
            VRManager.UserCtrl.SetReturnActive(true);
            WelcomeWindow win = UIRoot.CreateWindow<WelcomeWindow>();
            win.Show();
        }

        protected override void OnPreload()
        {
        }

        /// <summary>
        /// Return here goes back to the launcher, but not while a scene load is in progress.
        /// </summary>
        protected override void OnSceneReturn()
        {
            if (SceneManager.Instance != null && !SceneManager.IsLoading)
            {
                VRApplication.BackToLauncher();
            }
        }

        protected override void OnUnload()
        {
            VRManager.UserCtrl.SetResetActive(false);
            VRManager.UserCtrl.SetReturnActive(false);
        }
    }
}
