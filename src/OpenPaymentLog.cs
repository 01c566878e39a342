/// <summary>
/// Pairs the open-payment builders and builds from a voucher struct. It keeps the given event id
/// and fixes both page ids to "payDetails".
/// </summary>
public class OpenPaymentLog : LogEntity
{
    public OpenPaymentLog()
    {
        pageProperty = new LogEventPageOpenPayment();
        eventProperty = new LogEventEventOpenPayment();
    }
    public override void Build(string eventID,VoucherStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = "payDetails";
        this.eventId = eventID;
        this.nextPageId = "payDetails";
        
    }

}
