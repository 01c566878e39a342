using System.Collections.Generic;

/// <summary>
/// Text for a key. Keys with no entry give themselves back, so a label whose own text is used as
/// its key (UILocalize) keeps that text. The entries are the football viewer's messages, keyed by
/// their R.Lang names.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "DataError", "数据错误" },
        { "EndMatch", "比赛已结束" },
        { "NoWifiWarning", "正在使用移动网络，继续观看会产生流量费用" },
        { "Ignore", "继续观看" },
        { "Cancel", "取消" },
        { "PlayerErrorTryAgain", "播放出错，请重试" },
        { "FormatError", "不支持的视频格式" },
        { "TimeOutError", "连接超时" },
        { "NoNetWorkError", "网络不可用" },
        { "StreamLoadError", "视频流加载失败" },
        { "NoLiveStartTime", "缺少直播开始时间" },
        { "NoCameraSlot", "缺少机位信息" },
        { "NoVideoStream", "缺少视频流信息" },
        { "NoPublicCameraSlot", "缺少公共机位" },
        { "NoVideoStreamForCameraSlot", "机位{0}没有视频流" },
        { "VideoStreamUrlError", "视频流地址为空" },
        { "VideoStreamResError", "机位{0}的视频流分辨率错误" },
        { "NoContentVideoStream", "机位{0}的视频流没有内容视频" },
        { "VideoStreamCodeError", "机位{0}的视频流时间码区域错误" },
        { "VideoStreamContentError", "机位{0}的第{1}个内容视频区域错误" },
        { "GameNotStart", "比赛尚未开始" },
        { "UpdateAppError", "资源更新失败，是否重试？" },
    };

    public static string Get(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
