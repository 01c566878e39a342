using System.Collections.Generic;

public class LogEventPageOpenPayment : PageProperty
{
    /// <summary>
    /// The item the payment is opened for; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, VoucherStruct voucher)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["voucherId"] = voucher.voucherId;
        property["voucherName"] = voucher.voucherName;
        return property;
    }
}
