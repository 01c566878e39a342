/// <summary>
/// Pairs an empty page builder with the subject-enter event builder; it builds from the event id
/// alone and keeps that id.
/// </summary>
public class SingleClickEventLog : LogEntity
{
    public SingleClickEventLog()
    {
        pageProperty = new EmptyPageProperty();//在这里赋值哪个类被调用
        eventProperty = new SubjectEnterEvetnPropery();
    }

    public override void Build(string eventID)
    {
        base.Build(eventID);
        this.eventId = eventID;
    }


}
