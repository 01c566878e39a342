using System.Collections.Generic;

public class LogEventEventPaymentSuccess : EventProperty
{
    /// <summary>
    /// The kind of ticket that was bought; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, VoucherStruct voucher)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["voucherType"] = voucher.voucherType;
        return property;
    }
}
