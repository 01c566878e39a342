/// <summary>
/// One video's detail, as posted with a detail message.
/// </summary>
public interface IVideoDetailContainer
{
    VideoDetail GetDetail();
}
