/// <summary>
/// Notification keys for NotificationCenter.
/// Host-fed keys: the launcher app's message "Key^a^b" is posted by PluginMessageCenter under
/// "Key".GetHashCode() with the whole split array as payload, so these keys are the hash of the
/// message's first field: StartScene (MANAGER2LAUNCHER_START_SCENE), APP_CHANGEQUALITY,
/// APP_STARTPLAY, APP_PAUSE, APP_RESTART, APP_DESTROY, APP_CHANGEPROGRESS, APP_HOTAREA,
/// PLUGIN_SYN_DATA, EVENT_SEND_ISTEST, PLUGIN_LOGIN_DIALOG, INTERNET_STATUS_CHANGED.
/// String hashes differ from run to run, so these are computed at start-up, not constants.
/// The other keys are plain numbers from 1000 up, clear of the literal keys posted in code.
/// </summary>
public static class NotificationDefine
{
    /// <summary>
    /// The string is the host message's first field, not the field name. Its value exists only once
    /// NotificationDefine's static initializer runs, so, unlike the numbered keys below, these keys
    /// cannot be switch case labels and must be compared with if.
    /// </summary>
    public static readonly int MANAGER2LAUNCHER_START_SCENE = "StartScene".GetHashCode();
    public static readonly int APP_CHANGEQUALITY = "APP_CHANGEQUALITY".GetHashCode();
    public static readonly int APP_STARTPLAY = "APP_STARTPLAY".GetHashCode();
    public static readonly int APP_PAUSE = "APP_PAUSE".GetHashCode();
    public static readonly int APP_RESTART = "APP_RESTART".GetHashCode();
    public static readonly int APP_DESTROY = "APP_DESTROY".GetHashCode();
    public static readonly int APP_CHANGEPROGRESS = "APP_CHANGEPROGRESS".GetHashCode();
    public static readonly int APP_HOTAREA = "APP_HOTAREA".GetHashCode();
    /// <summary>
    /// Each string must match the host's first field exactly, case included. Any change gives a
    /// different hash, and the observers of that key then stop getting the host's posts without any
    /// error.
    /// </summary>
    public static readonly int PLUGIN_SYN_DATA = "PLUGIN_SYN_DATA".GetHashCode();
    public static readonly int EVENT_SEND_ISTEST = "EVENT_SEND_ISTEST".GetHashCode();
    public static readonly int PLUGIN_LOGIN_DIALOG = "PLUGIN_LOGIN_DIALOG".GetHashCode();
    public static readonly int INTERNET_STATUS_CHANGED = "INTERNET_STATUS_CHANGED".GetHashCode();

    /// <summary>
    /// Compile-time constants are copied into each caller when it is built, so renumbering one
    /// means rebuilding every assembly that uses it. The values run 1000 to 1072 in name order,
    /// each used once, so a new key takes 1073.
    /// </summary>
    public const int ACTIVE_BROWSEHISTORY_TOGGLE = 1000;
    public const int ACTIVE_EXCHANGECODE_Result = 1001;
    public const int ACTIVE_LOCALMEDIA_TOOGLE = 1002;
    public const int ACTIVE_OPERATION_TOGGLE = 1003;
    public const int ACTIVE_REDEEMCODE_TOGGLE = 1004;
    public const int ACTIVE_SUBSCRIBE_TOGGLE = 1005;
    public const int ACTIVE_WHALEYCOIN_TOGGLE = 1006;
    public const int APP_DOWNLOAD_STATE_CHANGE = 1007;
    public const int BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT = 1008;
    public const int CACHE_DOWNLOAD_ERROR_RESULT = 1009;
    public const int CINEMA_ON_MOUSE_IN = 1010;
    public const int CINEMA_ON_MOUSE_OUT = 1011;
    public const int DANMAKU_VOICE_LOGIN_REQUEST = 1012;
    public const int DB_MAIN_DEEP_BACK = 1013;
    /// <summary>
    /// Observers get the poster's payload as their object argument. PostNotification(key) passes
    /// null, and a two-value post arrives as an object[] of length two, so an observer must cast to
    /// match how its key is posted.
    /// </summary>
    public const int DISPATCH_MSG_TYPE_PAUSE_PLAY = 1014;
    public const int DISPATCH_MSG_TYPE_RESUME_PLAY = 1015;
    public const int ENABLE_MAINCANVAS_EVENT = 1016;
    public const int ENABLE_RIGHT_USERPANEL_EVENT = 1017;
    public const int EVENT_EFFECT_RELEASECORROUTINE = 1018;
    public const int EVENT_MOVIE_CHANGE_LIVEROOM = 1019;
    public const int EVENT_MOVIE_CHANGE_SPACEMODE = 1020;
    public const int EVENT_MOVIE_END_CACHING = 1021;
    public const int EVENT_MOVIE_RecticleOpen = 1022;
    public const int EVENT_MOVIE_START_CACHING = 1023;
    public const int EVENT_MOVIE_TIP_WINDOW = 1024;
    public const int EVENT_MOVIE_WAITING_END = 1025;
    public const int EVENT_MOVIE_WAITING_START = 1026;
    public const int EVENT_NOTICE = 1027;
    public const int EVENT_NOTICE_BOX_COULOR = 1028;
    public const int EVENT_NOTICE_CHECK_BOX_OPEN = 1029;
    public const int EVENT_NOTICE_RESET_UIVIEW = 1030;
    public const int EVENT_RECORD_ID_TICK_TIME = 1031;
    public const int EVENT_REFRESH_MOVIE_PROGRESSBAR = 1032;
    public const int EVENT_RecticleClose = 1033;
    public const int EVENT_RecticleScaleOut = 1034;
    public const int EXCHANGE_CODE_RESULT = 1035;
    public const int GLOBAL_NOTIFY_VOLUMN = 1036;
    public const int GLOBAL_ONBACK = 1037;
    public const int GOTO_REDEEM_PANEL = 1038;
    public const int GOTO_SUBSCRIBE_PANEL = 1039;
    public const int HTTP_UPDATE_LIVE_INFO = 1040;
    public const int HTTP_UPDATE_VIDEO_INFO = 1041;
    public const int INIT_PAGESLIDER_EVENT = 1042;
    public const int LOCALMEDIA_DETAIL_FAILED = 1043;
    public const int LOCALMEDIA_DETAIL_SUCCESS = 1044;
    public const int LOCALMEDIA_LIST_SUCCESS = 1045;
    public const int LOCKSCRRE = 1046;
    public const int LOGIN_RESULT = 1047;
    public const int NOTICE_DANMU_OPEN = 1048;
    /// <summary>
    /// Removing an observer needs the same delegate instance that was added, since a fresh lambda
    /// does not match. RemoveObsever with a null observer drops every observer of the key,
    /// including those other owners added.
    /// </summary>
    public const int NOTICE_MOVIE_START = 1049;
    public const int NOTICE_MOVIE_START_TITLE = 1050;
    public const int NOTICE_MOVIE_STOP = 1051;
    public const int NOTICE_MOVIE_STOP_IMMEDIATE = 1052;
    public const int NOTICE_STOP_MOVIE_INTRO = 1053;
    public const int NOTICE_TREASUREBOX_OPEN = 1054;
    public const int NOTIFICATION_DispathAdd = 1055;
    public const int NOTIFICATION_DispathRemove = 1056;
    public const int ON_PLUGIN_LOGIN_DIALOG_EVENT = 1057;
    public const int ON_PLUGIN_LOGIN_DIALOG_EVENT_2 = 1058;
    public const int OPEN_COMPILCATION_PANEL = 1059;
    public const int PAGESLIDER_Left_EVENT = 1060;
    public const int PAGESLIDER_RIGHT_EVENT = 1061;
    public const int PLUGIN_DATA_USERINFO_CHANGED = 1062;
    public const int PLUGIN_LOGIN_DIALOG_EVENT = 1063;
    public const int REFRESHTOKEN_RESULT = 1064;
    public const int REFRESH_LEVELONEANDTWOPANELS = 1065;
    public const int RELATIVE_VIDEOS_FAILED = 1066;
    public const int RELATIVE_VIDEOS_SUCCESS = 1067;
    public const int ROTATESCREEN = 1068;
    public const int RecenterEvent = 1069;
    public const int UNITY_BACKTO_MANAGER = 1070;
    public const int UNLOCKSCRRE = 1071;
    /// <summary>
    /// The last numbered key. NotificationCenter's int dictionary does not tell numbered keys from
    /// hashed ones, so both kinds share one key space.
    /// </summary>
    public const int UPDATE_MAINCANVAS_EVENT = 1072;
}
