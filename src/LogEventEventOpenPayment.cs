using System.Collections.Generic;

public class LogEventEventOpenPayment : EventProperty
{
    /// <summary>
    /// The kind of ticket being bought; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, VoucherStruct voucher)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["voucherType"] = voucher.voucherType;
        return property;
    }
}
