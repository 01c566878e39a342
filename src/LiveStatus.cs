/// <summary>
/// 直播状态, as the server numbers it: 0 not started, 2 ended.
/// </summary>
public enum LiveStatus
{
    Preview = 0,    // 未开始
    Living = 1,     // 直播中
    Review = 2,     // 已结束
}
