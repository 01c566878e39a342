/// <summary>
/// Whether the playing source is a live stream or an on-demand/offline video.
/// </summary>
public enum SourceMode
{
    SM_LIVE,
    SM_OFFLINE,
}
