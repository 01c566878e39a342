using LitJson;

namespace Mivetix.Seldador
{
    /// <summary>
    /// A "user-banned" push from the message service. Listeners are only told that it came; no
    /// field of it is read, so none are kept.
    /// </summary>
    public class UserBannerData
    {
        public UserBannerData()
        {
        }

        public void ParseJson(JsonData jdata)
        {
        }
    }
}
