/// <summary>
/// Pairs the subject-enter builders. The eventID argument is ignored: the event is always
/// "topic_view" and both page ids are "topic".
/// </summary>
public class SubjectEnterLog : LogEntity
{
    public SubjectEnterLog()
    {
        pageProperty = new  SubjectEnterPageProperty();//在这里赋值哪个类被调用
        eventProperty = new  SubjectEnterEvetnPropery();
    }

    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.currentPageId = "topic";
        this.eventId = "topic_view";
        this.nextPageId = "topic";
    }


}
