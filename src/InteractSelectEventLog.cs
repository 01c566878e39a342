/// <summary>
/// Pairs the interact page and event builders. After the base build, it keeps only the given event
/// id and the struct's current page id.
/// </summary>
public class InteractSelectEventLog : LogEntity
{
    public InteractSelectEventLog()
    {
        pageProperty = new InteractPlayProperty();
        eventProperty = new InteractPlayEventProperty();
    }

    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.eventId = eventID;
        this.currentPageId = pStruct.currentPageId;
    }

}
