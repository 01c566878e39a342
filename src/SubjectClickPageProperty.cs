using System.Collections.Generic;

public class SubjectClickPageProperty : PageProperty
{
    /// <summary>
    /// The topic page the video was picked on; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["topicId"] = pps.topicPageId;
        property["topicName"] = pps.topicName;
        return property;
    }
}
