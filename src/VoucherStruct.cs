/// <summary>
/// The item a payment log is about: its id, its name and the kind of ticket bought for it.
/// </summary>
public struct VoucherStruct
{
    public string voucherId;
    public string voucherName;
    public string voucherType;
}
