/*
 * Defines a fixed catalogue of asset descriptors as public static fields, each built once from a
 * path or name string plus a type value. UIResource entries cover views and scenes. NormalResource
 * entries cover prefabs, textures, materials, text files, a game object and bundle entries.
 * AudioResource entries pair a path with an integer. The class has no methods, so any loading is
 * done by code that reads these fields, and every caller shares the same instance for each entry.
 */
using RallaLia.ResourceManage;


/// <summary>
/// 具体资源名
/// </summary>

namespace RallaLia
{
    /// <summary>
    /// Holds only static fields, whose initializers run when the type is initialized before first
    /// access, so each descriptor is constructed once and then shared by every reference to the
    /// field.
    /// </summary>
    public class ResourceDefine
    {
        #region === UI Resources ===
        /// <summary>
        /// View descriptors all use UIResType_View, but their paths sit under different folders
        /// (Prefabs/Views, Prefab_new/Page_new, Prefab_new/Local_manager), so each string names its
        /// own folder and none can be derived from a shared prefix.
        /// </summary>
        public static UIResource UI_VIEW_MovieSceneSelection = new UIResource("Prefabs/Views/MovieSceneSelection", UIResource.UIResType.UIResType_View);


        public static UIResource UI_VIEW_MovieCinema = new UIResource("Prefabs/Views/MovieCinema", UIResource.UIResType.UIResType_View);

        public static UIResource UI_VIEW_RedeemCode = new UIResource("Prefab_new/Page_new/RedeemCodePanel", UIResource.UIResType.UIResType_View);

        public static UIResource UI_VIEW_CacheMedia = new UIResource("Prefab_new/Page_new/CacheMediaPage", UIResource.UIResType.UIResType_View);

        public static UIResource UI_VIEW_LocalManager = new UIResource("Prefab_new/Local_manager/LocalManager", UIResource.UIResType.UIResType_View);

        public static UIResource UI_VIEW_LocalMedia = new UIResource("Prefab_new/Page_new/LocalMediaPage", UIResource.UIResType.UIResType_View);

        public static UIResource UI_VIEW_OperationGuide = new UIResource("Prefab_new/Page_new/OperationGuidePage", UIResource.UIResType.UIResType_View);
        public static UIResource UI_VIEW_BrowseHistory = new UIResource("Prefab_new/Page_new/BrowseHistoryPanel", UIResource.UIResType.UIResType_View);
        #endregion

        #region === Common Resources ===
        /// <summary>
        /// Field names and path strings are independent: renaming a field leaves the requested path
        /// untouched, while editing the string changes which asset is asked for, including any
        /// spelling it contains.
        /// </summary>
        public static NormalResource UI_NAVIGATION = new NormalResource("Prefabs/ResetButton", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_EM0JIASSIT = new NormalResource("Prefabs/Cinema/EmojiAssist", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_FULLSCREEN_MASK = new NormalResource("Prefabs/Items/FullScreenMask", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_WARNING_INFO = new NormalResource("Prefabs/Items/WarningInfo", NormalResource.NormalResType.NormalResType_Prefab);
        public static NormalResource UI_WARNING_SUBMIT_INFO = new NormalResource("Prefabs/Items/WarningSubmitInfo", NormalResource.NormalResType.NormalResType_Prefab);
        public static NormalResource UI_GLOBAL_WARNING_INFO = new NormalResource("Prefabs/Items/GlobalWarningInfo", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_GLOBAL_SUBMIT_WARNING_PANEL =
            new NormalResource("Prefabs/Items/GlobleSubmitWarningPanel", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_WARNING_LOTTERY_RESULT_INFO = new NormalResource("Prefabs/Items/WarningLotteryResult", NormalResource.NormalResType.NormalResType_Prefab);
        public static NormalResource UI_WARNING_DANMAKU_LOGIN_INFO = new NormalResource("Prefabs/Items/WarningDanmakuLogin", NormalResource.NormalResType.NormalResType_Prefab);


        public static NormalResource UI_GLOBAL_KEYBOARD_PANEL = new NormalResource("Prefabs/Items/KeyBoard", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_MESSAGE_BOX = new NormalResource("Prefabs/Items/MessageBox", NormalResource.NormalResType.NormalResType_Prefab);
        public static NormalResource UI_MESSAGE_BOX_EMOJI = new NormalResource("Prefabs/Items/MessageBox_Emoji", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_WARNING_PAY_MEDIA_VIEW =
            new NormalResource("Prefab_new/View_new/PayMediaWarningView", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource UI_TOAST_VIEW =
            new NormalResource("Prefab_new/View_new/ToastViewManage", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource Ring_CountDWN = new NormalResource("Prefabs/TreasureBox/ring", NormalResource.NormalResType.NormalResType_Prefab);

        /// <summary>
        /// VRPlugin is the one entry here given NormalResType_GameObject instead of
        /// NormalResType_Prefab, so Prefabs/SvrMain gets whatever handling that type selects rather
        /// than the prefab handling used by its neighbours.
        /// </summary>
        public static NormalResource VRPlugin = new NormalResource("Prefabs/SvrMain", NormalResource.NormalResType.NormalResType_GameObject);

        /// <summary>
        /// Scene entries reuse UIResource with UIResType_Scene and carry a bare scene name such as
        /// Splash or VRPlayer rather than a folder path.
        /// </summary>
        public static UIResource scene_Splash = new UIResource("Splash", UIResource.UIResType.UIResType_Scene);
        public static UIResource scene_VRPlayer = new UIResource("VRPlayer", UIResource.UIResType.UIResType_Scene);

        public static UIResource scene_movie = new UIResource("new_theater", UIResource.UIResType.UIResType_Scene);

        public static UIResource scene_Camera = new UIResource("VRCamera", UIResource.UIResType.UIResType_Scene);

        /// <summary>
        /// Texture entries use NormalResType_Texture, with paths under either LocalMediaUI or
        /// Textures/TreasureBox, and the treasure box entries below follow the same pattern.
        /// </summary>
        public static NormalResource DefaultItemTexture_Pure = new NormalResource("LocalMediaUI/Default_bg_RectPure", NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource Home_Icon_Default = new NormalResource("LocalMediaUI/Default", NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource TreaureBox_CoverNormal = new NormalResource("Textures/TreasureBox/Giftbox_Albedo", NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource TreaureBox_CountGold = new NormalResource("Textures/TreasureBox/Giftbox_golden_Albedo",
            NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource Treasure_Result_cry = new NormalResource("Textures/TreasureBox/Thanks", NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource Treasure_Cover_Lose = new NormalResource("Textures/TreasureBox/card_lose", NormalResource.NormalResType.NormalResType_Texture);

        public static NormalResource Treasure_Cover_Win = new NormalResource("Textures/TreasureBox/card_win", NormalResource.NormalResType.NormalResType_Texture);

        /// <summary>
        /// Every AudioResource takes a path and an integer; all entries pass 2 except Audio_Notify,
        /// and all paths share the Auidos folder prefix exactly as written.
        /// </summary>
        public static AudioResource Audio_PressDown = new AudioResource("Auidos/audio_pressdown", 2);
        public static AudioResource Audio_Toast = new AudioResource("Auidos/audio_toast", 2);

        public static AudioResource Audio_Hover = new AudioResource("Auidos/audio_hover", 2);
        public static AudioResource Audio_Bounce = new AudioResource("Auidos/audio_bounce", 2);
        /// <summary>
        /// The only audio entry given 1 instead of 2, so any behaviour tied to that argument
        /// differs for this sound alone; the entry after it also passes a path containing a space,
        /// which is kept as is.
        /// </summary>
        public static AudioResource Audio_Notify = new AudioResource("Auidos/audio_notify", 1);
        public static AudioResource Audio_EnvioronChange = new AudioResource("Auidos/crystal ball", 2);

        /// <summary>
        /// The two config entries share the path Configs/app_setting.json and differ only in type,
        /// StreamingAssets_Text versus Device_Text, so the same relative file name is resolved
        /// through whichever source each type selects; keep both strings in step if the file is
        /// renamed.
        /// </summary>
        public static NormalResource TextAsset_Setting = new NormalResource("Configs/app_setting.json", NormalResource.NormalResType.NormalResType_StreamingAssets_Text);
        public static NormalResource TextAsset_ConfigSetting = new NormalResource("Configs/app_setting.json", NormalResource.NormalResType.NormalResType_Device_Text);

        /// <summary>
        /// Material entries use NormalResType_Material with paths under Materials, and the
        /// transition loading texture between them is a plain texture entry despite sitting beside
        /// materials.
        /// </summary>
        public static NormalResource Material_TextHover = new NormalResource("Materials/MivetixMeshText_1", NormalResource.NormalResType.NormalResType_Material);
        /// <summary>
        /// 通用转场Loading图
        /// </summary>
        public static NormalResource Texture_TransitionKitLoading = new NormalResource("Textures/pic_player_loading", NormalResource.NormalResType.NormalResType_Texture);


        public static NormalResource Material_HomePage = new NormalResource("Materials/HomePage", NormalResource.NormalResType.NormalResType_Material);

        #endregion


        #region === ---Space URL--- ===
        /// <summary>
        /// Despite the URL suffix, each field in this region holds a prefab path under
        /// Prefabs/Cinema with NormalResType_Prefab, and DefaultSpaceURL points at the Default
        /// prefab in that folder.
        /// </summary>
        public static NormalResource HomeSpaceURL = new NormalResource("Prefabs/Cinema/HomeTheater", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource OutdoorURL = new NormalResource("Prefabs/Cinema/Outdoor", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource PanoURL = new NormalResource("Prefabs/Cinema/Pano", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource CinemaURL = new NormalResource("Prefabs/Cinema/IMAX", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource SemisphereURL = new NormalResource("Prefabs/Cinema/SemiPano", NormalResource.NormalResType.NormalResType_Prefab);

        public static NormalResource DefaultSpaceURL = new NormalResource("Prefabs/Cinema/Default", NormalResource.NormalResType.NormalResType_Prefab);

        /// <summary>
        /// WaitingPanel sits in this region but points into Prefabs/Dialogs rather than
        /// Prefabs/Cinema, so it does not follow the folder of the entries above.
        /// </summary>
        public static NormalResource WaitingPanel = new NormalResource("Prefabs/Dialogs/WaittingPanel", NormalResource.NormalResType.NormalResType_Prefab);

        #endregion

        /// <summary>
        /// Declared outside any region, this scene entry follows the same bare-name pattern as the
        /// other scene descriptors; the two bundle entries after it both pass "ss" as the first
        /// string and NormalResType_Bundle_Material as the type, so they are told apart only by
        /// their third argument.
        /// </summary>
        public static UIResource scene_soccerVr = new UIResource("SoccerVRSplash", UIResource.UIResType.UIResType_Scene);
        #region SSBundle
        /// <summary>
        /// 汽车影院 相关场景资源bundle名
        /// </summary>
        public static NormalResource CarTheaterScene = new NormalResource("ss", NormalResource.NormalResType.NormalResType_Bundle_Material, "CarTheaterScene");
        #endregion

        #region SSBundle
        /// <summary>
        /// 家庭影院 相关场景资源bundle名
        /// </summary>
        public static NormalResource HomeTheaterScene = new NormalResource("ss", NormalResource.NormalResType.NormalResType_Bundle_Material, "HomeTheaterScene");
        #endregion
        
    }
}
