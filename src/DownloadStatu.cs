/// <summary>
/// 下载状态. Stored as an int: every unfinished download is saved as 1, so 1 must be Stop, and
/// nothing reloads as Loading.
/// </summary>
public enum DownloadStatu
{
    Loading = 0,
    Stop = 1,
    Wating = 2,
    Complete = 3,
    Error = 4,
}
