/// <summary>
/// Which layout the film detail panel shows: a film, or a VR video with its publisher.
/// </summary>
public enum DetailType
{
    FilmDetailPanel,
    VideoDetailPanel,
}
