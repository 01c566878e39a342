public class PackageClickLog : LogEntity
{
    public PackageClickLog()
    {
        pageProperty = new LogEventPagePackageClick();
        eventProperty = new LogEventEventPackageClick();
    }
    /// <summary>
    /// The page ids are the caller's (the next page is where the click leads); eventID is ignored.
    /// </summary>
    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = pStruct.currentPageId;
        this.eventId = "onClick_view";
        this.nextPageId = pStruct.nextPageId;
        
    }
}
