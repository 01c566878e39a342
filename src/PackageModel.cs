/// <summary>
/// Plain data for a package's code and price, with an optional coupon.
/// </summary>
public class PackageModel
{
    public string code;
    public string price;
	public CouponModelData couponDto;
}

public class CouponModelData
{
    public string code;
    public string price;
	public string displayName;
}
