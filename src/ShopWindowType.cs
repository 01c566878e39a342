/// <summary>
/// 橱窗（内容）类型. Film must stay 0: records that never set their type (subscribed programs,
/// history programs) are played as films.
/// </summary>
public enum ShopWindowType
{
    Film,                       // 影片
    Arrange,                    // 编排
    LiveRadio,                  // 直播
    DynamicProgram,             // 互动剧场节目
    ShowPlace,                  // 演艺馆
    FootBall,                   // 体育赛事
    Recommendpage,              // 推荐页
    ShowList,                   // 个性化定制列表页
    ContentPackage,             // 会员内容包
    SingleBuyContentPackage,    // 单点内容包
    BrandZone,                  // 品牌专区
    Teleplay,                   // 电视剧
    Zhi,                        // 频道子标签（编排目录）
    Tj,                         // 频道子标签（推荐页）
    CacheMedia,                 // 已缓存视频
    LocalMedia,                 // 本地视频
}
