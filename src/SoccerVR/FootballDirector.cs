/*
 * Reacts to director commands pushed into the shared data store while the scene is live.
 * HandleDirectorAction reads the JSON stored at the pushed path and sends each recognised key to
 * its handler: a camera slot refresh, a switch to a named slot, or a shutdown that offers a return
 * to the welcome scene. The slot work goes through the scene's CameraSlot widget.
 */
using System;
using LitJson;
using UnityEngine;

namespace SoccerVR
{
    public class FootballDirector: ISceneWidget<SceneFootball>
    {

        protected static readonly string RegPath = "Data/GameInformation/RealTime/Push/Director";

        public override void OnAttach()
        {
            VRSingleton<VRData>.Instance.RegisterListener(RegPath, HandleDirectorAction);
        }

        public override void OnDetach()
        {
            VRSingleton<VRData>.Instance.UnregisterListener(RegPath, HandleDirectorAction);
        }
        private void HandleSwitchScene(string sceneNameJson)
        {
            JsonData data = JsonMapper.ToObject(sceneNameJson);

            if (data["SwitchScene"] != null)
            {
                // The slot is found by name and then switched by its type, so the first slot of
                // that type is the one that ends up selected.
                var slot = CurScene.CameraSlot.GetSlotByName(data["SwitchScene"].ToString());
                if (slot != null)
                {
                    CurScene.CameraSlot.SwithSlot(slot.VisualBackgroundType);
                }
                else
                {
                    Debug.LogErrorFormat("Slot {0} is not exist!!", data["SwitchScene"].ToString());
                }
            }
            else
            {
                Debug.LogError("camera slot data is not correct");
            }
        }



        private void HandleChangeCameraSlot()
        {
            CurScene.CameraSlot.RefreshCameraSlots();
        }

        private void HandleBlackout()
        {

        }

        private void HandleShutdown(string sceneNameJson)
        {
            JsonData data = JsonMapper.ToObject(sceneNameJson);

            // Accepts "true" in any letter case; the welcome scene is loaded only after the user
            // confirms the message.
            if (data["Shutdown"] != null && "true".Equals(data["Shutdown"].ToString().ToLower()))
            {
                var ui = VRSingleton<GlobalUIManager>.Instance;
                var msg = Localization.Get(R.Lang.EndMatch);
                ui.Show(msg, () =>
                {
                    BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome");
                }
                , null, string.Empty, string.Empty, GlobalUIIcon.Error);
            }
        }

        private void HandleChangeStream(JsonData prams)
        {
        }

        private void HandleDirectorAction(string DirectorAction)
        {
            // Commands that arrive in any other status are dropped, not kept for later.
            if (CurScene.Status != LivingStatus.Living)
                return;

            string resultStr = VRSingleton<VRData>.Instance.GetResultWithPath(DirectorAction).ToString();

            var jobj = JsonMapper.ToObject(resultStr);

            if (jobj.Keys.Contains("ChangeStream"))
            {
                HandleChangeStream(jobj["ChangeStream"]);
            }

            // Keys are handled in a fixed order. Example: a command with both ChangeCameraSlot and
            // SwitchScene first trims the slots to Public and switches there, then looks up the
            // named slot, which must still be in the trimmed list.
            if (jobj.Keys.Contains("ChangeCameraSlot"))
            {
                HandleChangeCameraSlot();
            }

            // SwitchScene and Shutdown may come inside "Action", as DirectorTest reads them.
            JsonData action = jobj.Keys.Contains("Action") && jobj["Action"].IsObject ? jobj["Action"] : jobj;

            if (action.Keys.Contains("SwitchScene"))
            {
                // Serialised back to text because the handler parses its argument itself.
                HandleSwitchScene(action.ToJson());
            }

            if (action.Keys.Contains("Shutdown"))
            {
                HandleShutdown(action.ToJson());
            }
        }
        
    }
}
