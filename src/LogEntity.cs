using System.Collections.Generic;

/// <summary>
/// The logInfo of an ActivityLog: the event and page ids plus the page and event details. The
/// property builders are not public, so only the built dictionaries go into the JSON.
/// </summary>
public class LogEntity
{
    public string eventId;
    public string currentPageId;
    public string nextPageId;
    public Dictionary<string, object> pageProperties;
    public Dictionary<string, object> eventProperties;

    protected PageProperty pageProperty;
    protected EventProperty eventProperty;

    public LogEntity()
    {
    }

    /// <summary>
    /// The event ID is kept as eventId; subclasses set the page ids (and may replace eventId) after
    /// calling this.
    /// </summary>
    public virtual void Build(string eventID)
    {
        eventId = eventID;
        pageProperties = pageProperty.Build(eventID);
        eventProperties = eventProperty.Build(eventID);
    }

    public virtual void Build(string eventID, PagePerStruct pStruct)
    {
        eventId = eventID;
        pageProperties = pageProperty.Build(eventID, pStruct);
        eventProperties = eventProperty.Build(eventID, pStruct);
    }

    public virtual void Build(string eventID, VoucherStruct pStruct)
    {
        eventId = eventID;
        pageProperties = pageProperty.Build(eventID, pStruct);
        eventProperties = eventProperty.Build(eventID, pStruct);
    }
}
