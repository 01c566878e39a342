/// <summary>
/// A video source's own message center and the last list page it posted.
/// </summary>
public interface IVideoNotifier
{
    NotificationCenter Notifiter { get; }

    IVideoListContainer LastVideoList { get; }
}
