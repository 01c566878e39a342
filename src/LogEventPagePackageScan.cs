using System.Collections.Generic;

public class LogEventPagePackageScan : PageProperty
{
    /// <summary>
    /// The package or topic being browsed; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["topicId"] = pps.topicPageId;
        property["topicName"] = pps.topicName;
        return property;
    }
}
