/// <summary>
/// Asks a video source for data. Answers come back as messages on the source's notifier.
/// </summary>
public interface IVideoRequester
{
    /// <summary>
    /// 获取视频关联推荐
    /// </summary>
    void GetRelative(string sid);

    /// <summary>
    /// 获取视频分类
    /// </summary>
    void GetTypes();

    /// <summary>
    /// 获取视频列表, index is the 1-based page.
    /// </summary>
    void GetList(string typeName, int index);

    /// <summary>
    /// 获取视频详情
    /// </summary>
    void GetDetail(string sid);
}
