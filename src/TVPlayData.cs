using LitJson;

/// <summary>
/// 电视剧详情: the series and its episodes (DramaItem), which are its list items.
/// </summary>
public class TVPlayData : WData
{
    public string DisplayName;
    public string Description;
    public string BgPic;
    public int TotleEpisode;

    /// <summary>
    /// The episodes, first at 0.
    /// </summary>
    public WData GetDrama
    {
        get
        {
            return this;
        }
    }

    /// <summary>
    /// 解析数据包: {code, displayName, description, bigPic, episodes [program details]}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        string code = jdata.GetValue("code", string.Empty);
        DisplayName = jdata.GetValue("displayName", string.Empty);
        Description = jdata.GetValue("description", string.Empty);
        BgPic = jdata.GetValue("bigPic", string.Empty);
        JsonData episodes = JsonDataExt.ContainsKey(jdata, "episodes") ? jdata["episodes"] : null;
        for (int i = 0; episodes != null && i < episodes.Count; i++)
        {
            DramaItem item = new DramaItem();
            item.ParseJson(episodes[i]);
            item.ContainerCode = code;
            item.ContainerName = DisplayName;
            item.ContainerStype = ShopWindowType.Teleplay;
            AddWData(item);
        }
        // The episode buttons index the list, so only episodes that came are counted.
        TotleEpisode = Count;
    }
}
