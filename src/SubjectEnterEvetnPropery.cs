using System.Collections.Generic;

public class SubjectEnterEvetnPropery : EventProperty
{
    /// <summary>
    /// Entering or following a topic carries no event details beyond the log's event ID, so this
    /// is always a new empty dictionary.
    /// </summary>
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        return property;
    }
}
