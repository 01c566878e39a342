/// <summary>
/// Pairs an empty page builder with the eventType/eventID event builder. After the base build, it
/// sets both page ids from the struct and keeps the given event id.
/// </summary>
public class ExchangeEventLog : LogEntity
{
    public ExchangeEventLog()
    {
        pageProperty = new EmptyPageProperty();//在这里赋值哪个类被调用
        eventProperty = new ExchangeCardEventProperty();
    }

    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
         this.currentPageId = pStruct.currentPageId; 
         this.eventId = eventID;
         this.nextPageId = pStruct.nextPageId;

    }
}
