/// <summary>
/// Pairs the payment-success builders and builds from a voucher struct. The event is always
/// "pay_success" and both page ids are "payDetails".
/// </summary>
public class PaymentSuccessLog : LogEntity
{
    public PaymentSuccessLog()
    {
        pageProperty = new LogEventPagePaymentSuccess();
        eventProperty = new LogEventEventPaymentSuccess();
    }
    public override void Build(string eventID, VoucherStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = "payDetails";
        this.eventId = "pay_success";
        this.nextPageId = "payDetails";
        
    }

}
