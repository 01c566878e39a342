/// <summary>
/// Layout of a level-one page, cast from the server's "layout" number; it picks the panel prefab.
/// </summary>
public enum Typesetting
{
    SPFPC = 1,      // 影片列表
    OnePic,         // 单图
    TV,             // 电视剧列表
    TwoPlusTwo,     // 推荐（2+2）
}
