using System.Collections.Generic;

public class SubjectClickEventProperty : EventProperty
{
    /// <summary>
    /// The video picked on the topic page; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["videoSid"] = pps.vedioSid;
        property["videoName"] = pps.vedioName;
        return property;
    }
}
