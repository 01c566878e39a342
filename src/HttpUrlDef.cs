/*
 * Central table of HTTP endpoint addresses, with the environment picked at run time by the static
 * Instance property. Each read of Instance checks ApplicationSetting.HttpDebug and builds a fresh
 * DebugHttpUrlDef or ReleaseHttpUrlDef, so Instance never returns the base class itself. Its
 * virtual properties serve as the fallback for any member a subclass leaves alone.
 */
using UnityEngine;

public class HttpUrlDef
{
    /// <summary>
    /// Overwritten on every read of Instance, so it only holds the most recently built object;
    /// nothing is cached between calls.
    /// </summary>
    private static HttpUrlDef httpDef;
    public static HttpUrlDef Instance
    {
        get
        {
            // Evaluated on each access, so a change to HttpDebug takes effect on the next read; a
            // caller that keeps the returned object keeps the environment it was built for.
            if ( Singleton<ApplicationSetting>.Instance.HttpDebug )
            {
                httpDef = new DebugHttpUrlDef();
            }
            else
            {
                httpDef = new ReleaseHttpUrlDef();
            }
            return httpDef;
        }
    }
    public HttpUrlDef()
    {

    }

    public virtual string Texture
    {
        get
        {
            return "http://image.media-service.example/image/change?appid=YOUR_APP_ID&width={0}&height={1}&url={2}";
        }
    }
    /// <summary>
    /// Reached by DebugHttpUrlDef, which has no override; ReleaseHttpUrlDef replaces it with its
    /// own log address.
    /// </summary>
    public virtual string BIURL
    {
        get
        {
            return "http://testlog.media-service.example/vrapplog";
        }
    }

    public virtual string TextureEtc
    {
        get
        {
            return "http://image.media-service.example/image/change?appid=YOUR_APP_ID&type=etc&turn=1&width={0}&height={1}&url={2}";
        }
    }
    public virtual string TreasureBoxTime
    {
        get
        {
            return "http://api.rewards-service.example/lottery/time";
        }
    }
    public virtual string TreasureBoxOpen
    {
        get
        {
            return "http://api.rewards-service.example/lottery/start";
        }
    }
    public virtual string TreasureBoxLogin
    {
        get
        {
            return "http://api.rewards-service.example/user/auth";
        }
    }
    /// <summary>
    /// The SMS and login addresses are defined only here, so debug and release both use these same
    /// values.
    /// </summary>
    public virtual string GetTokenByMsgLogin
    {
        get
        {
            return "https://account.vendor-account.example/unify/sms/gettoken.do";
        }
    }
        
    public virtual string SendMsgToPhone
    {
        get
        {
            return "https://account.vendor-account.example/unify/sms/login-code.do";
        }
    }

    public virtual string ExchangeCodeValidate
    {
        get
        {
            return "https://api.media-service.example/newVR-report-service/check/redeemCheck";
        }
    }
    public virtual string MsgLogin
    {
        get
        {
            return "https://account.vendor-account.example/unify/login/shortcut.do";
        }
    }

    public virtual string BuyExchangeCodeUrl
    {
        get
        {
            return "http://shop.rewards-service.example/payment/";
        }
    }
    
    public virtual string ActivityConsult
    {
        get
        {
            return "https://apitest.media-service.example/newVR-service/appservice/live/getLiveConfigByCode";
        }
    }

    public virtual string LoopLiveInfo
    {
        get
        {
            return "https://api.media-service.example/newVR-service/appservice/liveProgram/getLiveOps";
        }
    }

    public virtual string LoopVideoInfo
    {
        get
        {
            return "https://api.media-service.example/newVR-service/appservice/program/getProgramOps";
        }
    }

    public virtual string DanmakuUrl
    {
        get
        {
            return "http://bus.media-service.example";
        }
    }

    public virtual string LiveVRServerUrl
    {
        get
        {
            return "http://show.rewards-service.example";
        }
    }
}
