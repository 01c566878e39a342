/*
 * Keeps one lazily created UserModel holding the most recently fetched user data. GetUserInfo
 * sends device and app fields through a signed GET request. Its callback parses the reply into
 * _udata before handing it to the caller, so MineData is null until the first reply arrives.
 */
using System;
using UnityEngine;
using Google.ProtocolBuffers;
using LitJson;
using LiveVR;
using RallaLia.Data;

namespace Mivetix.Seldador
{
    /// <summary>
    /// 用户model
    /// </summary>
    public class UserModel
    {
        private static UserModel _instance;
        private UserData _udata;

        public UserModel()
        { }

        public UserData MineData
        {
            get {
                return _udata;
            }
        }

        public static UserModel Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new UserModel();
                }
                return _instance;
            }
        }

        public void GetUserInfo(System.Action<UserData> callBack)
        {
            string api_name = "user/guest_auth";
            JSONObject data = new JSONObject();

            // A logged-in user gets the authenticated endpoint plus an access token field;
            // otherwise the guest endpoint is called with no token.
            if (PluginDataManager.GetInstance().isLogin())
            {
                api_name = "user/auth";
                data.AddField("accesstoken", PluginDataManager.GetInstance().userInfo.access_token);
            }

            data.AddField("device_id", PluginInterface.getDeviceToken().ToString());
            data.AddField("model", PluginInterface.GetDeviceModel());
            data.AddField("timestamp", UtilityMethods.TimeStamp().ToString());
            data.AddField("systemname", "windows");
            data.AddField("systemver", "100");
            data.AddField("appname", "test");
            data.AddField("appver", "ggg");
            data.AddField("appvercode", "1.0.2");

            ZennerixHttpRequest.Instance.RequestOnGetWithSign(api_name, data, jd =>{

                Debug.Log(JsonMapper.ToJson(jd));
                // Each reply creates a fresh UserData, so references taken earlier from MineData
                // keep the old values.
                _udata = new UserData();
                _udata.ParseJson(jd);

                callBack(_udata);
            });
        }
    }
}
