/*
 * Builds an event-property dictionary that holds only the struct's eventType and eventID; the
 * separate eventID argument is never read.
 */
using System.Collections.Generic;

public class ExchangeCardEventProperty : EventProperty
{
    public override Dictionary<string, object> Build(string eventID, PagePerStruct Json)
    {
        Dictionary<string, object> eventProperty = new Dictionary<string, object>();
        eventProperty["eventType"] = Json.eventType;
        eventProperty["eventID"] = Json.eventID;
        return eventProperty;
    }
}
