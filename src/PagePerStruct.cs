/// <summary>
/// What a page or click log is about, filled by the caller: the page ids, the topic (package,
/// brand zone, publisher or drama choice), the video, and the redeem card's type and id. Fields a
/// caller does not fill stay null.
/// </summary>
public struct PagePerStruct
{
    public string topicPageId;
    public string topicName;
    public string currentPageId;
    public string nextPageId;
    public string vedioSid;
    public string vedioName;
    public string eventType;
    public string eventID;
    public string isChargeable;
    public string duration;
}
