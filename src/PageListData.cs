using LitJson;

/// <summary>
/// One page of a paged list; the caller adds the page's items with AddWData.
/// </summary>
public class PageListData : WData
{
    public int TotalPages;

    public override void ParseJson(JsonData jdata)
    {
        TotalPages = JsonDataExt.GetValue(jdata, "totalPages", 0);
    }
}
