using LitJson;

/// <summary>
/// 演艺馆 tile, which also tells whether the show is on air.
/// </summary>
public class ShowData : ShopWindowData
{
    /// <summary>
    /// Non-zero while the show is live.
    /// </summary>
    public int IsOnLiving;

    public override void ParseJson(JsonData jdata)
    {
        base.ParseJson(jdata);
        IsOnLiving = jdata.GetValue("isOnLiving", 0);
    }
}
