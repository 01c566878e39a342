using LitJson;
using RallaLia.UI;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The football viewer inside the launcher. Start takes the match the launcher asked for (the
    /// splash context's "initData": StartScene, startSoccerVR, MatchInfo, {behave, matchId,
    /// defaultSlot[, progress]}) and routes the back key to the viewer's scenes; GotoFirstScene opens that
    /// match, or the welcome scene when none was given.
    /// </summary>
    public static class VRApplication
    {
        private static MatchInfo firstMatch;

        public static void Start()
        {
            CreateSingleton();
            firstMatch = null;
            string[] initData = ContextDefine.scene_soccerVR_Splash.PopBundle("initData") as string[];
            if (initData != null && initData.Length > 3)
            {
                JsonData json = JsonMapper.ToObject(initData[3]);
                // behave is the link scheme of Behavior: "live" or "replay".
                bool isReview = "replay".Equals(json["behave"].ToString().ToLower());
                // progress (the start position in ms) comes only when the launcher resumes a match.
                int progress = json.Keys.Contains("progress") ? int.Parse(json["progress"].ToString()) : 0;
                firstMatch = new MatchInfo(int.Parse(json["matchId"].ToString()), isReview, (VisualBackgroundType)int.Parse(json["defaultSlot"].ToString()), progress);
            }
            Singleton<ContextManager>.Instance.OnCustomBack = SceneManager.Return;
        }

        /// <summary>
        /// Makes the viewer's singletons, so that their data and listeners exist from now on.
        /// </summary>
        public static void CreateSingleton()
        {
            VRSingleton<SceneManager>.Create();
            VRSingleton<VRData>.Create();
            VRSingleton<GlobalUIManager>.Create();
            VRSingleton<AssetBundleManager>.Create();
            VRSingleton<AssetManager>.Create();
            VRSingleton<TextureManager>.Create();
            VRSingleton<NetworkManager>.Create();
            VRSingleton<PluginManager>.Create();
            VRSingleton<TimerExecutor>.Create();
        }

        public static void GotoFirstScene()
        {
            if (firstMatch != null)
            {
                BaseScene<SceneFootball, MatchInfo>.Goto("SoccerVR/Scenes/Football", firstMatch);
            }
            else
            {
                BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome");
            }
        }

        /// <summary>
        /// Unloads the viewer's scene, gives the back key back to the launcher and steps back
        /// there, as its own back key would.
        /// </summary>
        public static void BackToLauncher()
        {
            SceneManager.UnloadCurrent();
            VRData.Instance.StopPush();
            Singleton<ContextManager>.Instance.OnCustomBack = null;
            Singleton<ContextManager>.Instance.OnBack();
        }
    }
}
