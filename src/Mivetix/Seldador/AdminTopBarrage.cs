namespace Mivetix.Seldador
{
    /// <summary>
    /// 管理员置顶弹幕: a "danmaku" push sent by an admin. Same content as BarrageData; the type alone
    /// tells receivers it came from an admin.
    /// </summary>
    public class AdminTopBarrage : BarrageData
    {
        public AdminTopBarrage()
        {
        }
    }
}
