using LitJson;

/// <summary>
/// 电视剧的一集. Its container is the series, so playback finds the next episode.
/// </summary>
public class DramaItem : ShopWindowData
{
    private FilmDetailData detail = new FilmDetailData();

    /// <summary>
    /// 解析数据包: an episode has the fields of a program detail (code, displayName, smallPic,
    /// mediaDtos...).
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        detail.ParseJson(jdata);
        code = jdata.GetValue("code", string.Empty);
        linkArrangeValue = code;
        shop_window_name = detail.DisplayName;
        pic_url = detail.SmallPic;
        stype = ShopWindowType.Teleplay;
    }

    public VideoDetail GetDetail()
    {
        VideoDetail vd = detail.GetDetail();
        vd.VideoFrom = VideoFrom.Tv;
        vd.ContainerCode = ContainerCode;
        vd.ContainerStype = ContainerStype;
        vd.linkValueInContainer = linkArrangeValue;
        return vd;
    }
}
