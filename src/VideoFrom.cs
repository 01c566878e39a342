/// <summary>
/// Where a video comes from. The values run from 0 without gaps, since ActivityLogMgr.videoTypes is
/// indexed by them.
/// </summary>
public enum VideoFrom
{
    Evsaza,
    Local,
    Lewo,
    Live,
    Wasu,
    Tv,
    DownLoad,
    App,
}
