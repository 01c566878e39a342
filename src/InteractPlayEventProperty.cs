/*
 * Stores the struct's topic page id and topic name under drama keys; the eventID argument is
 * unused.
 */
using System.Collections.Generic;

public class InteractPlayEventProperty : EventProperty
{
    public override Dictionary<string, object> Build(string eventID, PagePerStruct Json)
    {
        Dictionary<string, object> property = new Dictionary<string, object>();
        property["dramaId"] = Json.topicPageId;
        property["dramaTitle "] = Json.topicName;
        return property;
    }
}
