namespace VideoPlayer
{
    /// <summary>
    /// The native player asked for. Builder always makes a VideoPlayerLauncherPlayer, whatever the
    /// type.
    /// </summary>
    public enum PlayerType
    {
        AvPro,
        IjkPlayer,
    }
}
