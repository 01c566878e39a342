/// <summary>
/// Download state of a theatre tile: not started (or paused), downloading, finished (cached).
/// </summary>
public enum DownState
{
    DownStart,
    Downing,
    DownFinished,
}
