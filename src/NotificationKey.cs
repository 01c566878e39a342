/// <summary>
/// Notification keys of the movie player core (screens, mesh mode, app exit).
/// MOVIESTART (19) and CUTSCENE_ENDED (16) are the numbers the stereo screens gave the two notices
/// that CinemaScreen posts too. The others are small numbers clear of every
/// literal key posted in code (16, 19, 51, 52, 53, 56, 57, 71, 72, 76, 77).
/// </summary>
public static class NotificationKey
{
    public const int SWITCH_VRMODE = 10;
    public const int MOVIEEND = 11;
    public const int SET_CB_MODE = 12;
    public const int SWITCH_SCREEN = 13;
    public const int ENTER_APP_END = 14;
    public const int CUTSCENE_ENDED = 16;
    public const int MOVIESTART = 19;
}
