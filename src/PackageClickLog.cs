public class PackageClickLog : LogEntity
{
    public PackageClickLog()
    {
        pageProperty = new LogEventPagePackageClick();
        eventProperty = new LogEventEventPackageClick();
    }
    /// <summary>
    /// A click stays on its page: the next page is the current one, and eventID is ignored.
    /// </summary>
    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = pStruct.currentPageId;
        this.eventId = "onClick_view";
        this.nextPageId = pStruct.currentPageId;
        
    }
}
