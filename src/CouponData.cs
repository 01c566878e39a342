using LitJson;

/// <summary>
/// One of the user's coupons (观影券), from the coupon list or a redeemed code.
/// </summary>
public class CouponData : WData
{
    public string CouponName;
    public string CouponCode;
    // "redeemCode" for a coupon got with a redeem code
    public string CouponSource;
    public string RedeemCode;
    // "recorded", "live" or "content_packge", and the code of that item
    public string relatedType;
    public string relatedCode;
    public bool IsLive;
    // LiveStatus of the live item; 0 = Preview
    public int LiveStatus;
    // Millisecond timestamp
    public long CreateTime;
    // In cents
    public float Price;
    // 1 = in use
    public int CouponStatus;

    public override void ParseJson(JsonData jdata)
    {
        CouponName = JsonDataExt.GetValue(jdata, "couponName", string.Empty);
        CouponCode = JsonDataExt.GetValue(jdata, "couponCode", string.Empty);
        CouponSource = JsonDataExt.GetValue(jdata, "couponSource", string.Empty);
        RedeemCode = JsonDataExt.GetValue(jdata, "redeemCode", string.Empty);
        relatedType = JsonDataExt.GetValue(jdata, "relatedType", string.Empty);
        relatedCode = JsonDataExt.GetValue(jdata, "relatedCode", string.Empty);
        IsLive = JsonDataExt.GetValue(jdata, "isLive", false);
        LiveStatus = JsonDataExt.GetValue(jdata, "liveStatus", 0);
        CreateTime = JsonDataExt.GetValue(jdata, "createTime", 0L);
        Price = JsonDataExt.GetValue(jdata, "price", 0f);
        CouponStatus = JsonDataExt.GetValue(jdata, "couponStatus", 0);
    }
}
