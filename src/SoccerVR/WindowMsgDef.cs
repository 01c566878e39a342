namespace SoccerVR
{
    /// <summary>
    /// Messages that UIManager.BroadcastWindowMessage sends to the windows (Selectable3D buttons
    /// pick them). NavigationWindow reads ShowNavigation and ShowExit by number.
    /// </summary>
    public enum WindowMsgDef
    {
        PlayerListHost = 0x10000,
        PlayerListVistitor = 0x10001,
        SettingBrightness = 0x10002,
        SettingVolume = 0x10003,
        TeamStatisticsHost = 0x10004,
        TeamStatisticsVisitor = 0x10005,
        ShowNavigation = 0x10006,
        ShowExit = 0x10007,
        VideoMenu = 0x10008,
    }
}
