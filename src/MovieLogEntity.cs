/// <summary>
/// Pairs the movie page and event builders and builds from the event id alone via the base.
/// </summary>
public class MovieLogEntity : LogEntity
{
    public MovieLogEntity()
    {
        pageProperty = new MoviePageProperty();//在这里赋值哪个类被调用
        eventProperty = new MovieEventProperty();
    }

    public override void Build(string eventID)
    {
        base.Build(eventID);
    }
}
