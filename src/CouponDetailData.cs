using LitJson;

/// <summary>
/// A coupon's detail: the item it opens.
/// </summary>
public class CouponDetailData : WData
{
    // "recorded", "live" or "content_packge"
    public string RelatedType;
    public string RelatedCode;

    public override void ParseJson(JsonData jdata)
    {
        RelatedType = JsonDataExt.GetValue(jdata, "relatedType", string.Empty);
        RelatedCode = JsonDataExt.GetValue(jdata, "relatedCode", string.Empty);
    }
}
