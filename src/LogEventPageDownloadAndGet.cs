using System.Collections.Generic;

public class LogEventPageDownloadAndGet : PageProperty
{
    /// <summary>
    /// The video whose detail page the download was started from; the eventID argument goes unread.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["videoSid"] = pps.vedioSid;
        property["videoName"] = pps.vedioName;
        return property;
    }
}
