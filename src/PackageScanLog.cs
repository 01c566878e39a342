/// <summary>
/// Wires up the package-scan page and event builders. After the base build, it takes both page ids
/// from the struct and keeps the given event id.
/// </summary>
public class PackageScanLog : LogEntity
{
    public PackageScanLog()
    {
        pageProperty = new LogEventPagePackageScan();
        eventProperty = new LogEventEventPackageScan();
    }
    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = pStruct.currentPageId;
        this.eventId = eventID;
        this.nextPageId = pStruct.nextPageId;
        
    }

}
