using LitJson;

/// <summary>
/// 一级频道 in the navigation bar. A channel with sub-tabs (children) opens them in the tag bar;
/// a leaf channel opens its own page.
/// </summary>
public class OneLevelChannelData : WData
{
    public string code;
    public string channelName;
    /// <summary>
    /// The first channel; set by OneLevelChannelModel.
    /// </summary>
    public bool IsHome;
    public bool IsLeaf;
    public ShopWindowType SType;

    /// <summary>
    /// 解析数据包: {code, name, type, children}. One leading 'M' is stripped from the name, as 'S'
    /// from a sub-tab's; type 2 is a recommend page, as for the sub-tabs.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        code = jdata.GetValue("code", string.Empty);
        channelName = jdata.GetValue("name", string.Empty);
        if (channelName.Length > 0 && channelName[0] == 'M')
        {
            channelName = channelName.Remove(0, 1);
        }
        JsonData children = JsonDataExt.ContainsKey(jdata, "children") ? jdata["children"] : null;
        IsLeaf = children == null || children.Count == 0;
        SType = jdata.GetValue("type", 0) != 2 ? ShopWindowType.Zhi : ShopWindowType.Tj;
    }
}
