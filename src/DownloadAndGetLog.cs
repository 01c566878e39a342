/// <summary>
/// Wires up the download-and-get page and event builders. After the base build, it takes both page
/// ids from the struct and keeps the given event id.
/// </summary>
public class DownloadAndGetLog : LogEntity
{
    public DownloadAndGetLog()
    {
        pageProperty = new LogEventPageDownloadAndGet();
        eventProperty = new LogEventEventDownLoadAndGet();
    }
    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = pStruct.currentPageId;
        this.eventId = eventID;
        this.nextPageId = pStruct.nextPageId;
        
    }

}
