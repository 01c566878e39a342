/// <summary>
/// Wires up the live-scan-and-prevue page and event builders. After the base build, it takes both
/// page ids from the struct and keeps the given event id.
/// </summary>
public class LiveScanAndPrevueLog : LogEntity
{
    public LiveScanAndPrevueLog()
    {
        pageProperty = new LogEventPageLiveScanAndPrevue();
        eventProperty = new LogEventEventLiveScanAndPrevue();
    }
    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = pStruct.currentPageId;
        this.eventId = eventID;
        this.nextPageId = pStruct.nextPageId;
        
    }

}
