using System;
using LitJson;
using RallaLia.Data;
using Mivetix.Seldador;

/// <summary>
/// Follows or unfollows a publisher (CP) for the current user through cprel/follow.
/// </summary>
public class SubscribeHttpManager
{
    private static SubscribeHttpManager _instance;

    public static SubscribeHttpManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SubscribeHttpManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// status 1 follows cpCode, 0 unfollows it. callback gets true when the server answers code
    /// "200", false for any other answer; error is handed to the request for a failed connection.
    /// The user id is 0 when nobody is logged in.
    /// </summary>
    public void IsSubscribe(string cpCode, int status, Action<bool> callback, Action<JsonData> error = null)
    {
        long uid = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;
        SmurfsHttpInterface.Instance.GetIsSubscribe(uid, cpCode, status, data =>
        {
            callback(data.GetValue("code", string.Empty) == "200");
        }, error);
    }
}
