using System.Collections.Generic;

public class LogEventPageLiveScanAndPrevue : PageProperty
{
    /// <summary>
    /// The package or topic page being browsed and whether it is charged; the eventID argument
    /// goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["topicId"] = pps.topicPageId;
        property["topicName"] = pps.topicName;
        property["isChargeable"] = pps.isChargeable;
        return property;
    }
}
