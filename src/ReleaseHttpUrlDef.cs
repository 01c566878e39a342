/*
 * Supplies the production endpoint addresses that HttpUrlDef.Instance returns whenever
 * ApplicationSetting.HttpDebug is false. Unlike DebugHttpUrlDef, it overrides BIURL, so release
 * logging goes to its own log host. It also overrides ActivityConsult, which the base class points
 * at a test host. The SMS and login addresses are not overridden and come from the base class.
 */
using UnityEngine;

public class ReleaseHttpUrlDef : HttpUrlDef {
    public ReleaseHttpUrlDef()
    {

    }
    /// <summary>
    /// Composite-format template filled in width, height, source image address order; identical to
    /// the base and debug values.
    /// </summary>
    public override string Texture
    {
        get
        {
            return "http://image.media-service.example/image/change?appid=YOUR_APP_ID&width={0}&height={1}&url={2}";
        }
    }
    /// <summary>
    /// Overrides the base value, which DebugHttpUrlDef still uses.
    /// </summary>
    public override string BIURL
    {
        get
        {
            return "http://log.media-service.example/vrapplog";
        }
    }

    /// <summary>
    /// Adds type and turn query parameters to the Texture template; the three placeholders keep the
    /// same order.
    /// </summary>
    public override string TextureEtc
    {
        get
        {
            return "http://image.media-service.example/image/change?appid=YOUR_APP_ID&type=etc&turn=1&width={0}&height={1}&url={2}";
        }
    }
    public override string TreasureBoxTime
    {
        get
        {
            return "http://api.rewards-service.example/lottery/time";
        }
    }
    public override string TreasureBoxOpen
    {
        get
        {
            return "http://api.rewards-service.example/lottery/start";
        }
    }
    public override string TreasureBoxLogin
    {
        get
        {
            return "http://api.rewards-service.example/user/auth";
        }
    }

    public override string ExchangeCodeValidate
    {
        get
        {
            return "https://api.media-service.example/newVR-report-service/check/redeemCheck";
        }
    }

    public override string BuyExchangeCodeUrl
    {
        get
        {
            return "http://shop.rewards-service.example/payment/";
        }
    }

    public override string ActivityConsult
    {
        get
        {
            return "https://api.media-service.example/newVR-service/appservice/live/getLiveConfigByCode";
        }
    }

    public override string LoopLiveInfo
    {
        get
        {
            return "https://api.media-service.example/newVR-service/appservice/liveProgram/getLiveOps";
        }
    }

    public override string LoopVideoInfo
    {
        get
        {
            return "https://api.media-service.example/newVR-service/appservice/program/getProgramOps";
        }
    }
    public override string DanmakuUrl
    {
        get
        {
            return "http://bus.media-service.example";
        }
    }
    public override string LiveVRServerUrl
    {
        get
        {
            return "http://show.rewards-service.example";
        }
    }
}
