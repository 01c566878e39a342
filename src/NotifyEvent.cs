/// <summary>
/// Notification keys between the player and its progress and quality bars.
/// ONSETPROGRESS carries "currentMs&lengthMs"; SHOWSTARTRESOLUTION carries the quality label.
/// Numbered from 2000, clear of NotificationDefine and the literal keys.
/// </summary>
public static class NotifyEvent
{
    public const int MOVIE_END = 2000;
    public const int ONSETPROGRESS = 2001;
    public const int GETPROGRESS = 2002;
    public const int REFRESHQUALITYVIEW = 2003;
    public const int SHOWSTARTRESOLUTION = 2004;
}
