using System.Collections.Generic;
using LitJson;

/// <summary>
/// 影片详情 (program/findByCode). VideoType "vr" is a VR video shown with its publisher; other
/// programs are films shown with area, years, director and actors.
/// </summary>
public class FilmDetailData : WData
{
    public string VideoType;
    public string ProgramType;
    public string DisplayName;
    public string SmallPic;
    public string Description;
    public string Area;
    public string Age;
    public string Director;
    public string Actors;
    public float Score;
    public int PlayCount;
    /// <summary>
    /// In seconds.
    /// </summary>
    public int Duration;

    //发布者
    public string publisherCode;
    public string PublishName;
    public string HeadPic;
    public int FansCount;
    public bool isFollow;

    //所在的合集, set by whoever opened the detail
    public string ContainerCode;
    public ShopWindowType ContainerStype;
    public string linkValueInContainer;

    /// <summary>
    /// What a download needs; null when the program cannot be cached.
    /// </summary>
    public DownloadDots DLDots;

    public class DownloadDots
    {
        public string DownloadUrl;
        public string RenderType;
        public string VideoType;
        public string Code;
    }

    private string programCode;
    private bool chargeable;
    //价格(分), 试看时长(秒)
    private float price;
    private int freeTime;
    private string playUrl;
    private List<VideoDetail.Media> medias = new List<VideoDetail.Media>();

    /// <summary>
    /// Fills medias from jdata's mediaDtos as the interactive player fills a node's medias, and
    /// gives the URL played: a "vr" or "moguv" source's, the last such winning (null without one).
    /// </summary>
    internal static string ParseMedias(JsonData jdata, List<VideoDetail.Media> medias)
    {
        string playUrl = null;
        medias.Clear();
        JsonData dtos = JsonDataExt.ContainsKey(jdata, "mediaDtos") ? jdata["mediaDtos"] : null;
        for (int i = 0; dtos != null && i < dtos.Count; i++)
        {
            VideoDetail.Media media = new VideoDetail.Media();
            media.Format = dtos[i].GetValue("renderType", string.Empty).ToUpper();
            media.BitRate = dtos[i].GetValue("resolution", string.Empty).ToUpper();
            media.Url = dtos[i].GetValue("playUrl", string.Empty);
            medias.Add(media);
            string source = dtos[i].GetValue("source", string.Empty);
            if (source == "vr" || source == "moguv")
            {
                playUrl = media.Url;
            }
        }
        return playUrl;
    }

    /// <summary>
    /// 解析数据包: {code, displayName, programType, videoType, smallPic, description, area, age,
    /// director, actors, score, playCount, duration, cpCode, cpName, cpHeadPic, fansCount, isFollow,
    /// isChargeable (0/1), price (fen), freeTime (s), mediaDtos [{renderType, resolution, playUrl, source}], dlDots
    /// {downloadUrl, renderType, videoType, code}}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        programCode = jdata.GetValue("code", string.Empty);
        DisplayName = jdata.GetValue("displayName", string.Empty);
        ProgramType = jdata.GetValue("programType", string.Empty);
        VideoType = jdata.GetValue("videoType", string.Empty);
        SmallPic = jdata.GetValue("smallPic", string.Empty);
        Description = jdata.GetValue("description", string.Empty);
        Area = jdata.GetValue("area", string.Empty);
        Age = jdata.GetValue("age", string.Empty);
        Director = jdata.GetValue("director", string.Empty);
        Actors = jdata.GetValue("actors", string.Empty);
        Score = jdata.GetValue("score", 0f);
        PlayCount = jdata.GetValue("playCount", 0);
        Duration = jdata.GetValue("duration", 0);
        publisherCode = jdata.GetValue("cpCode", string.Empty);
        PublishName = jdata.GetValue("cpName", string.Empty);
        HeadPic = jdata.GetValue("cpHeadPic", string.Empty);
        FansCount = jdata.GetValue("fansCount", 0);
        isFollow = jdata.GetValue("isFollow", false);
        chargeable = jdata.GetValue("isChargeable", 0) == 1;
        price = jdata.GetValue("price", 0f);
        freeTime = jdata.GetValue("freeTime", 0);

        playUrl = ParseMedias(jdata, medias);

        DLDots = null;
        if (JsonDataExt.ContainsKey(jdata, "dlDots"))
        {
            JsonData dl = jdata["dlDots"];
            DLDots = new DownloadDots();
            DLDots.DownloadUrl = dl.GetValue("downloadUrl", string.Empty);
            DLDots.RenderType = dl.GetValue("renderType", string.Empty);
            DLDots.VideoType = dl.GetValue("videoType", string.Empty);
            DLDots.Code = dl.GetValue("code", string.Empty);
        }
    }

    /// <summary>
    /// A new VideoDetail each call. Programs are paid as "recorded": a VR video comes as Lewo
    /// (panorama), a film as Wasu (cinema screen).
    /// </summary>
    public virtual VideoDetail GetDetail()
    {
        VideoDetail detail = new VideoDetail();
        detail.Id = programCode;
        detail.Title = DisplayName;
        detail.ImgUrl = SmallPic;
        detail.Intro = Description;
        detail.Score = Score.ToString("f1");
        detail.Area = Area;
        detail.Years = Age;
        detail.Length = Duration.ToString();
        detail.VideoFrom = VideoType == "vr" ? VideoFrom.Lewo : VideoFrom.Wasu;
        detail.Chargeable = chargeable;
        detail.VedioPrice = price;
        detail.VedioTryTime = freeTime;
        detail.Url = playUrl;
        detail.Medias = new List<VideoDetail.Media>(medias);
        detail.playMediaIndex = medias.Count - 1;
        return detail;
    }
}
