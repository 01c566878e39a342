using System.Collections.Generic;

public class LogEventEventLiveScanAndPrevue : EventProperty
{
    /// <summary>
    /// Only browse_duration carries a detail: the whole seconds the page was open.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        if (eventID == "browse_duration")
        {
            property["duration"] = pps.duration;
        }
        return property;
    }
}
