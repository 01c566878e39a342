/// <summary>
/// Pairs the subscribe-click page builder with the subject-enter event builder. After the base
/// build, only the given event id is kept.
/// </summary>
public class SubScribeClickEventLog : LogEntity
{
    public SubScribeClickEventLog()
    {
        pageProperty = new SubScribeClickPageProperty();//在这里赋值哪个类被调用
        eventProperty = new SubjectEnterEvetnPropery();
    }

    public override void Build(string eventID, PagePerStruct pStruct)
    {
        base.Build(eventID, pStruct);
        this.eventId = eventID;
    }


}
