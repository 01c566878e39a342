using LitJson;

/// <summary>
/// 品牌专区: an arrange node shown as a compilation, with its own name, brief and price. Its
/// medias are its list items, which ShopWindowModel adds.
/// </summary>
public class BrandZoneData : ShopWindowData
{
    public string DisplayName;
    public string Introduction;
    public string ParentCode;

    public WData Medias
    {
        get
        {
            return this;
        }
    }

    /// <summary>
    /// 解析数据包: {code, displayName, introduction, parentCode, isChargeable (0/1), goodsPayed,
    /// price}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        code = jdata.GetValue("code", string.Empty);
        linkArrangeValue = code;
        stype = ShopWindowType.BrandZone;
        DisplayName = jdata.GetValue("displayName", string.Empty);
        shop_window_name = DisplayName;
        Introduction = jdata.GetValue("introduction", string.Empty);
        ParentCode = jdata.GetValue("parentCode", string.Empty);
        IsChargeable = jdata.GetValue("isChargeable", 0) == 1;
        Goodspayed = jdata.GetValue("goodsPayed", false);
        Price = jdata.GetValue("price", 0.0f);
    }
}
