using LitJson;

namespace Mivetix.Seldador
{
    /// <summary>
    /// 弹幕服务的用户 (reply of user/auth or user/guest_auth). Nothing in the app reads the user's
    /// fields: the reply only tells that the device is known to the service, so none are kept.
    /// </summary>
    public class UserData
    {
        public UserData()
        {
        }

        public void ParseJson(JsonData jdata)
        {
        }
    }
}
