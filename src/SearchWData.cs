using LitJson;

/// <summary>
/// One program found by a title search.
/// </summary>
public class SearchWData : ShopWindowData
{
    /// <summary>
    /// 解析数据包: {code, displayName, smallPic, programType ("program", "live", "moretv" or
    /// "dynamic", as in the history), isChargeable (0/1), videoType}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        code = jdata.GetValue("code", string.Empty);
        linkArrangeValue = code;
        shop_window_name = jdata.GetValue("displayName", string.Empty);
        pic_url = jdata.GetValue("smallPic", string.Empty);
        linkArrangeType = jdata.GetValue("programType", string.Empty);
        switch (linkArrangeType)
        {
            case "program":
                stype = ShopWindowType.Film;
                break;
            case "live":
                stype = ShopWindowType.LiveRadio;
                break;
            case "moretv":
                stype = ShopWindowType.Teleplay;
                break;
            case "dynamic":
                stype = ShopWindowType.DynamicProgram;
                break;
        }
        IsChargeable = jdata.GetValue("isChargeable", 0) == 1;
        isVrVideo = jdata.GetValue("videoType", string.Empty) == "vr";
    }
}
