/*
 * Reads one live program's JSON into private fields and builds a VideoDetail from them. ParseJson
 * has to run before GetDetail, or the detail carries only the field defaults. The media entries
 * and the play URL come from FilmDetailData.ParseMedias.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 直播详情 (liveProgram/findByCode).
/// </summary>
public class LivePlayData : WData
{
    /// <summary>
    /// 0 未开始, 1 直播中, 2 已结束 (global::LiveStatus).
    /// </summary>
    public int LiveStatus;

    private string code;
    private string displayName;
    private string smallPic;
    private string description;
    private bool chargeable;
    //价格(分), 试看时长(秒)
    private float price;
    private int freeTime;
    private string playUrl;
    private List<VideoDetail.Media> medias = new List<VideoDetail.Media>();

    /// <summary>
    /// 解析数据包: {code, displayName, smallPic, description, liveStatus, isChargeable (0/1), price (fen), freeTime (s),
    /// mediaDtos [{renderType, resolution, playUrl, source}]}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        code = jdata.GetValue("code", string.Empty);
        displayName = jdata.GetValue("displayName", string.Empty);
        smallPic = jdata.GetValue("smallPic", string.Empty);
        description = jdata.GetValue("description", string.Empty);
        LiveStatus = jdata.GetValue("liveStatus", 0);
        // Only 1 means charged; 0, a missing key or any other number leaves it free.
        chargeable = jdata.GetValue("isChargeable", 0) == 1;
        price = jdata.GetValue("price", 0f);
        freeTime = jdata.GetValue("freeTime", 0);

        playUrl = FilmDetailData.ParseMedias(jdata, medias);
    }

    public VideoDetail GetDetail()
    {
        VideoDetail detail = new VideoDetail();
        detail.Id = code;
        detail.Title = displayName;
        detail.ImgUrl = smallPic;
        detail.Intro = description;
        detail.VideoFrom = VideoFrom.Live;
        detail.LivingStatus = (global::LiveStatus)LiveStatus;
        detail.Chargeable = chargeable;
        detail.VedioPrice = price;
        detail.VedioTryTime = freeTime;
        detail.Url = playUrl;
        // A new list, so adding or removing media on the detail leaves this record's list
        // unchanged.
        detail.Medias = new List<VideoDetail.Media>(medias);
        // Starts on the last media entry, e.g. index 2 of three; with no media it is -1.
        detail.playMediaIndex = medias.Count - 1;
        return detail;
    }
}
