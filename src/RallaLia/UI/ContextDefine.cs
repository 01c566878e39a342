using System.Collections.Generic;

namespace RallaLia.UI
{
    /// <summary>
    /// Every context the app opens. Each BaseContext registers itself in contextDict under its
    /// resource name, so contextDict is declared first and names must be unique.
    /// </summary>
    public static class ContextDefine
    {
        public static Dictionary<string, BaseContext> contextDict = new Dictionary<string, BaseContext>();

        #region === Pages ===
        public static BaseContext page_Home = new BaseContext(AutoResourceDefine.MainView);
        public static BaseContext page_FilmDetail = new BaseContext(AutoResourceDefine.FilmDetailPanel);
        public static BaseContext page_BrowseHistory = new BaseContext(AutoResourceDefine.BrowseHistoryPanel);
        public static BaseContext page_LocalManager = new BaseContext(ResourceDefine.UI_VIEW_LocalManager);
        public static BaseContext page_MovieSceneSelection = new BaseContext(ResourceDefine.UI_VIEW_MovieSceneSelection);
        public static BaseContext page_OperationGuide = new BaseContext(AutoResourceDefine.OperationGuidePage);
        public static BaseContext page_RedeemCode = new BaseContext(AutoResourceDefine.RedeemCodePanel);
        public static BaseContext page_Subscribe = new BaseContext(AutoResourceDefine.SubscribePanel);
        #endregion

        #region === Panels ===
        public static BaseContext panel_MivetixCoin = new BaseContext(AutoResourceDefine.mivetixCoin);
        public static BaseContext panel_Registe = new BaseContext(AutoResourceDefine.Register);
        public static BaseContext panel_ResetPassword = new BaseContext(AutoResourceDefine.ChangePassword);
        public static BaseContext panel_ResetPassword_SendSMS = new BaseContext(AutoResourceDefine.ForgetPassword_sendSMS);
        public static BaseContext panel_SuccessExchange = new BaseContext(AutoResourceDefine.ExchangeSuccess);
        public static BaseContext panel_UserLogin = new BaseContext(AutoResourceDefine.UserLogin);
        public static BaseContext panel_UserLoginByMsg = new BaseContext(AutoResourceDefine.MsgLogin);
        public static BaseContext panel_search = new BaseContext(AutoResourceDefine.SearchPageView);
        #endregion

        #region === Scenes ===
        /// <summary>
        /// The launcher scene opens the home page; its root carries VRPlayer.
        /// </summary>
        public static UISceneContext scene_VRPlayer = new UISceneContext(ResourceDefine.scene_VRPlayer, typeof(global::VRPlayer)) { HomeContext = page_Home };
        public static UISceneContext scene_movie = new UISceneContext(ResourceDefine.scene_movie);
        /// <summary>
        /// Opened with the "initData" bundle: the host's StartScene message split on '^'.
        /// </summary>
        public static UISceneContext scene_soccerVR_Splash = new UISceneContext(ResourceDefine.scene_soccerVr);
        #endregion
    }
}
