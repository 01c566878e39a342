/*
 * Holds a table of resource descriptors. Each public static field is a NormalResource or
 * UIResource built with a path, a type enum value and a third string, and each field holds one
 * instance that every reader shares. Entries are grouped under a leading comment that names a
 * library or a scene. Path-based entries use a folder path under Normal/ or UI/ and an empty third
 * string. The scene bundle entries at the end instead use a lowercase cinema_ name as the path,
 * NormalResType_Bundle_Material as the type, and the field name as the third string.
 */
namespace RallaLia
{
	/// <summary>
	/// Every field uses a static initializer, so all descriptors are built together no later than
	/// the first read of any field of this class.
	/// </summary>
	public class AutoResourceDefine
	{
        //NormalLibrary
	    public static RallaLia.ResourceManage.NormalResource DefaultCinema  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/DefaultCinema", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// Normal/Cinema holds six prefab entries, DefaultCinema included. HomeTheater here is a
        /// prefab and a separate entry from the HomeTheaterScene bundle further down. Likewise
        /// Outdoor is separate from CarTheaterScene, whose bundle path is cinema_outdoor.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource HomeTheater  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/HomeTheater", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// These fields are not readonly, so an assignment anywhere replaces the descriptor for
        /// every later reader of that field.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource IMAX  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/IMAX", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Outdoor  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/Outdoor", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Pano  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/Pano", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource SemiPano  = new RallaLia.ResourceManage.NormalResource("Normal/Cinema/SemiPano", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// The four Normal/LevelOnePanels entries and the three Normal/LevelTwoPanels entries after
        /// them are all prefabs. The folder is part of each path string, so moving an asset between
        /// those folders means editing its path here.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource MovieListPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelOnePanels/MovieListPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource OnePicPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelOnePanels/OnePicPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource RecommendPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelOnePanels/RecommendPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource TVListPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelOnePanels/TVListPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// CompilationPanel, TVDetailPanel and VideoDetailPanel make up the whole
        /// Normal/LevelTwoPanels group.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource CompilationPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelTwoPanels/CompilationPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource TVDetailPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelTwoPanels/TVDetailPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource VideoDetailPanel  = new RallaLia.ResourceManage.NormalResource("Normal/LevelTwoPanels/VideoDetailPanel", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// NavigationBarCanvas and UpLoading are the only Normal/MainView entries, and both use
        /// NormalResType_Prefab. The UIResource field MainView further down is a different entry
        /// with the path UI/HomeView/MainView.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource NavigationBarCanvas  = new RallaLia.ResourceManage.NormalResource("Normal/MainView/NavigationBarCanvas", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource UpLoading  = new RallaLia.ResourceManage.NormalResource("Normal/MainView/UpLoading", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// Normal/TreasureBox holds twelve entries of mixed types. card_lose, card_win,
        /// Giftbox_Albedo, Giftbox_golden_Albedo and Thanks use NormalResType_Texture, and the
        /// other seven use NormalResType_Prefab. Only the type argument, not the folder, tells
        /// which kind an entry is.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource card_lose  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/card_lose", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Texture, string.Empty);
        /// <summary>
        /// card_new is a prefab, although card_lose and card_win beside it are textures.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource card_new  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/card_new", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource card_win  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/card_win", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Texture, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Fireworks  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/Fireworks", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// Field names keep the casing of the path's last segment, as with fire_OpenBox, ring and
        /// smoke, so several fields here start lowercase.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource fire_OpenBox  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/fire_OpenBox", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Giftbox_Albedo  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/Giftbox_Albedo", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Texture, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Giftbox_golden_Albedo  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/Giftbox_golden_Albedo", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Texture, string.Empty);
        public static RallaLia.ResourceManage.NormalResource ring  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/ring", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource smoke  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/smoke", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource Thanks  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/Thanks", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Texture, string.Empty);
        /// <summary>
        /// The TreasureBox field shares its name with its folder, giving the path
        /// Normal/TreasureBox/TreasureBox.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource TreasureBox  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/TreasureBox", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource WarningLotteryResult  = new RallaLia.ResourceManage.NormalResource("Normal/TreasureBox/WarningLotteryResult", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// blackballGlobal is the only Normal/Userlogin entry. The login screens further down are
        /// UIResource entries under UI/Userlogin, a separate library with its own type enum.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource blackballGlobal  = new RallaLia.ResourceManage.NormalResource("Normal/Userlogin/blackballGlobal", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        /// <summary>
        /// Normal/View_new holds four prefab entries: HomePageRightView, PayMediaWarningView,
        /// ToastViewManage and WarningSubmitInfo. With this group the Normal path entries total
        /// thirty-two.
        /// </summary>
        public static RallaLia.ResourceManage.NormalResource HomePageRightView  = new RallaLia.ResourceManage.NormalResource("Normal/View_new/HomePageRightView", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource PayMediaWarningView  = new RallaLia.ResourceManage.NormalResource("Normal/View_new/PayMediaWarningView", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource ToastViewManage  = new RallaLia.ResourceManage.NormalResource("Normal/View_new/ToastViewManage", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        public static RallaLia.ResourceManage.NormalResource WarningSubmitInfo  = new RallaLia.ResourceManage.NormalResource("Normal/View_new/WarningSubmitInfo", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Prefab, string.Empty);
        //UILibrary
        public static RallaLia.ResourceManage.UIResource FilmDetailPanel  = new RallaLia.ResourceManage.UIResource("UI/HomeView/FilmDetailPanel", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// From here on, UIResource entries follow the same pattern with UI/ paths. Each uses
        /// UIResType_View and an empty third string. FilmDetailPanel, just above, belongs to this
        /// UI/HomeView group of four.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource GlobalWarning  = new RallaLia.ResourceManage.UIResource("UI/HomeView/GlobalWarning", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource MainView  = new RallaLia.ResourceManage.UIResource("UI/HomeView/MainView", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource NetError  = new RallaLia.ResourceManage.UIResource("UI/HomeView/NetError", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// UI/Page_new holds eight view entries, from BrowseHistoryPanel through SubscribePanel.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource BrowseHistoryPanel  = new RallaLia.ResourceManage.UIResource("UI/Page_new/BrowseHistoryPanel", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource CacheMediaPage  = new RallaLia.ResourceManage.UIResource("UI/Page_new/CacheMediaPage", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource HistoryRoot  = new RallaLia.ResourceManage.UIResource("UI/Page_new/HistoryRoot", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource LocalMediaPage  = new RallaLia.ResourceManage.UIResource("UI/Page_new/LocalMediaPage", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource OperationGuidePage  = new RallaLia.ResourceManage.UIResource("UI/Page_new/OperationGuidePage", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource RecommendPublisherPage  = new RallaLia.ResourceManage.UIResource("UI/Page_new/RecommendPublisherPage", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource RedeemCodePanel  = new RallaLia.ResourceManage.UIResource("UI/Page_new/RedeemCodePanel", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource SubscribePanel  = new RallaLia.ResourceManage.UIResource("UI/Page_new/SubscribePanel", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// SearchPageView is the only entry under UI/Search.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource SearchPageView  = new RallaLia.ResourceManage.UIResource("UI/Search/SearchPageView", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// UI/Userlogin holds nine view entries, from ChangePassword through mivetixCoin.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource ChangePassword  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/ChangePassword", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource ExchangeCodeInput  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/ExchangeCodeInput", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource ExchangeSuccess  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/ExchangeSuccess", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// In every entry the last path segment equals the field name, including
        /// ForgetPassword_sendSMS and mivetixCoin. Renaming an asset therefore means changing both
        /// the path and the field.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource ForgetPassword_sendSMS  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/ForgetPassword_sendSMS", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource MsgLogin  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/MsgLogin", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource Register  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/Register", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource SetUsernameAndPassword  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/SetUsernameAndPassword", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        public static RallaLia.ResourceManage.UIResource UserLogin  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/UserLogin", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        /// <summary>
        /// This is the last UI entry, bringing the UIResource total to twenty-two. After it come
        /// six scene entries, one under each Scene_ comment, each a NormalResource of type
        /// NormalResType_Bundle_Material. In those, the path is a lowercase cinema_ name and the
        /// field name appears only as the third argument. The path does not always predict the
        /// field: cinema_home belongs to HomeTheaterScene and cinema_outdoor to CarTheaterScene.
        /// </summary>
        public static RallaLia.ResourceManage.UIResource mivetixCoin  = new RallaLia.ResourceManage.UIResource("UI/Userlogin/mivetixCoin", RallaLia.ResourceManage.UIResource.UIResType.UIResType_View, string.Empty);
        //Scene_ChurchCinema
        public static RallaLia.ResourceManage.NormalResource ChurchCinema  = new RallaLia.ResourceManage.NormalResource("cinema_church", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "ChurchCinema");
        //Scene_GalleryCinema
        public static RallaLia.ResourceManage.NormalResource GalleryCinema  = new RallaLia.ResourceManage.NormalResource("cinema_gallery", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "GalleryCinema");
        //Scene_HomeTheaterScene
        public static RallaLia.ResourceManage.NormalResource HomeTheaterScene  = new RallaLia.ResourceManage.NormalResource("cinema_home", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "HomeTheaterScene");
        //Scene_CarTheaterScene
        public static RallaLia.ResourceManage.NormalResource CarTheaterScene  = new RallaLia.ResourceManage.NormalResource("cinema_outdoor", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "CarTheaterScene");
        //Scene_SubWeyCinema
        public static RallaLia.ResourceManage.NormalResource SubWeyCinema  = new RallaLia.ResourceManage.NormalResource("cinema_subwey", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "SubWeyCinema");
        //Scene_SwimmingPoolCinema
        public static RallaLia.ResourceManage.NormalResource SwimmingPoolCinema  = new RallaLia.ResourceManage.NormalResource("cinema_swimmingpool", RallaLia.ResourceManage.NormalResource.NormalResType.NormalResType_Bundle_Material, "SwimmingPoolCinema");
    }
}
