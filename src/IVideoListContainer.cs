using System.Collections.Generic;

/// <summary>
/// One page of video briefs, as posted with a list message.
/// </summary>
public interface IVideoListContainer
{
    int PagesCount { get; }

    int PageIndex { get; }

    List<VideoBrief> GetBrieves();
}
