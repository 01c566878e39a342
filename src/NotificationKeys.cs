/// <summary>
/// Notification keys of the theatre picker. PlayMovieSceneSelected carries the chosen SpaceMode.
/// </summary>
public static class NotificationKeys
{
    public const int PlayMovieSceneSelected = 2300;
}
