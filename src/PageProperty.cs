using System.Collections.Generic;

/// <summary>
/// Builds the page part of a log. Each subclass overrides the overload its log entity calls; the
/// others give an empty dictionary.
/// </summary>
public class PageProperty
{
    public virtual Dictionary<string, object> Build(string eventID)
    {
        return new Dictionary<string, object>();
    }

    public virtual Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        return new Dictionary<string, object>();
    }

    public virtual Dictionary<string, object> Build(string eventID, VoucherStruct voucher)
    {
        return new Dictionary<string, object>();
    }
}
