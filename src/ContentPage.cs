using LitJson;

/// <summary>
/// 节目包 (content package) shown as a compilation. Its medias are ContentPackageWindow items
/// that list the package as their container.
/// </summary>
public class ContentPage : BrandZoneData
{
    public string PackCode;

    /// <summary>
    /// 解析数据包: {code, displayName, introduction, packType ("single" for a single-buy package),
    /// isChargeable (0/1), goodsPayed, price, content [ContentPackageWindow items]}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        base.ParseJson(jdata);
        PackCode = code;
        stype = jdata.GetValue("packType", string.Empty) == "single" ? ShopWindowType.SingleBuyContentPackage : ShopWindowType.ContentPackage;
        JsonData content = JsonDataExt.ContainsKey(jdata, "content") ? jdata["content"] : null;
        for (int i = 0; content != null && i < content.Count; i++)
        {
            ContentPackageWindow item = new ContentPackageWindow();
            item.ParseJson(content[i]);
            item.ContainerCode = PackCode;
            item.ContainerName = DisplayName;
            item.ContainerStype = stype;
            AddWData(item);
        }
    }
}
