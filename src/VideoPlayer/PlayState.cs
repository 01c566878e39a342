namespace VideoPlayer
{
    /// <summary>
    /// The player's state: NOT_READY from Load until the media is open, READY once it is, then
    /// PLAYING, PAUSED or STOPPED by the calls of the same names; END after the last frame of a
    /// video that does not loop, ERROR when the media cannot be played.
    /// </summary>
    public enum PlayState
    {
        NOT_READY,
        READY,
        PLAYING,
        PAUSED,
        STOPPED,
        END,
        ERROR,
    }
}
