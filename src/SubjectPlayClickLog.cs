/// <summary>
/// Pairs the subject-click builders. The eventID argument is ignored: the event is always
/// "topic_click", leading from page "topic" to "play".
/// </summary>
public class SubjectPlayClickLog : LogEntity
{
    public SubjectPlayClickLog()
    {
        pageProperty = new SubjectClickPageProperty();//在这里赋值哪个类被调用
        eventProperty = new SubjectClickEventProperty();
    }
   


    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = "topic";
        this.eventId = "topic_click";
        this.nextPageId = "play";
    }


}
