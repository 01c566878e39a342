/*
 * Holds the current user record pushed from the native plugin and runs the login prompt flow. Init
 * subscribes handlers to the shared notification center. Synced messages arrive as string arrays,
 * with a tag at index 1 and a payload at index 2, and either rebuild or clear userInfo, pass on
 * redeem data, or update debug mode and version settings. Login and Login2 show a confirm dialog.
 * On confirm they subscribe a handler to the user-info-changed notification and then ask the
 * plugin for a token, so afterLogin runs when the next user record arrives.
 */
using System;
using UnityEngine;
using LitJson;
using RallaLia;
using RallaLia.Data;

namespace RallaLia.Data
{
    public class PluginDataManager
    {
		public UserInfo userInfo;
		public MediaInfo mediaInfo;
        private NotificationCenter notificationCenter;
        /// <summary>
        /// Created on the first GetInstance call. The private constructor stops other code from
        /// making more instances.
        /// </summary>
        private static PluginDataManager instance;

        /// <summary>
        /// Prompt asking the user to log in first, with {0} filled by the name of the operation
        /// that needs it.
        /// </summary>
        private string alertStr = "{0}操作需要先登录账号 \n是否跳出全景模式去登录?";
        /// <summary>
        /// Keeps Login's user-info handler so that the handler can unsubscribe itself by the same
        /// delegate reference.
        /// </summary>
        private System.Action<object> action;

        private PluginDataManager()
        {
        }

        public static PluginDataManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PluginDataManager();
            }
            return instance;
        }

		protected void OnSynData(object o)
		{
			// Arrays shorter than three elements throw here, before the tag is checked.
			string[] arr = (string[])o;
			string tag = arr[1];
			string data = arr[2];
			switch(tag)
			{
			case "UserInfo":
				{
					// An empty payload means logout. userInfo becomes null, isLogin turns false,
					// and the change notification below still goes out, carrying null.
					if(string.IsNullOrEmpty(data))
					{
						userInfo = null;
					}
					else
					{
						userInfo = new UserInfo();
						JsonData jd = JsonMapper.ToObject(data);
						userInfo.mwid = JsonDataExt.GetValue(jd,"mwid",0l);
						userInfo.nickname = JsonDataExt.GetValue(jd,"nickname",string.Empty);
						userInfo.access_token = JsonDataExt.GetValue(jd,"access_token",string.Empty);
						// The JSON key is "avatar", but it is stored in the field avater.
						userInfo.avater = JsonDataExt.GetValue(jd,"avatar",string.Empty);
						userInfo.device_id = JsonDataExt.GetValue(jd,"device_id",string.Empty);
						userInfo.mobile = JsonDataExt.GetValue(jd, "mobile", string.Empty);
					}
					Debug.Log("userInfo" + (userInfo == null ? " cleared" : " updated"));
					// Login's one-shot handlers receive this notification, whether it carries a
					// new record or null.
					notificationCenter.PostNotification(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED,userInfo);
					break;
				}
			case "RedeemInfo":
				{
					// The payload is URL-escaped and is decoded before being passed on. An empty
					// payload is only logged.
					Debug.Log("RedeemInfo == > " + WWW.UnEscapeURL(data));
					if (!string.IsNullOrEmpty(data))
					{
						PersistentDataManager.Instance.ReadExchangeCodeFromManager(WWW.UnEscapeURL(data));
					}
					break;
				}
			}
		}

		/// <summary>
		/// Must run before the plugin sends anything, because OnSynData posts through
		/// notificationCenter. Always returns true.
		/// </summary>
		public bool Init()
		{
			notificationCenter =  NotificationCenter.GetInstance();
			//添加Native发送信息监听
			notificationCenter.AddObsever(NotificationDefine.PLUGIN_SYN_DATA,OnSynData);

            //添加更换API通讯节点、版本号
            notificationCenter.AddObsever(NotificationDefine.EVENT_SEND_ISTEST, SetTestClient);
			notificationCenter.AddObsever(NotificationDefine.PLUGIN_LOGIN_DIALOG, OnLoginDialog);
			return true;
		}

        //设置API通讯节点、版本号
        void SetTestClient(object o) {
            string[] arr = (string[])o;
            string tag = arr[1];
            string data = arr[2];

            JsonData jd = JsonMapper.ToObject(data);
            Singleton<ApplicationSetting>.Instance.HttpDebug = JsonDataExt.GetValue(jd, "isTest", false);
            // Copies the flag just read so that MovieMgr and ApplicationSetting use the same HTTP
            // debug mode.
            SynSingleton<MovieMgr>.Instance.HttpDebug = Singleton<ApplicationSetting>.Instance.HttpDebug;
            Singleton<ApplicationSetting>.Instance.AppVersion = JsonDataExt.GetValue(jd, "versionCode", 0);
            Singleton<ApplicationSetting>.Instance.AppVersionName  = JsonDataExt.GetValue(jd, "versionName", string.Empty);
            Singleton<ApplicationSetting>.Instance.ManagerDeviceId = JsonDataExt.GetValue(jd, "deviceId", string.Empty);
        }


		public bool Destroy(){
			notificationCenter.RemoveObsever(NotificationDefine.PLUGIN_SYN_DATA,OnSynData);
			return true;
		}

		public bool isLogin()
		{
			// A record whose access_token is empty still counts as logged out.
			bool result = (this.userInfo != null && !string.IsNullOrEmpty(this.userInfo.access_token));
			return result;
		}
        private void OnLoginDialog(object x)
        {
            // Subscribes before showing the dialog. The handler forwards the dialog result under
            // PLUGIN_LOGIN_DIALOG_EVENT and then removes itself, so each result is forwarded once.
            NotificationCenter.GetInstance().AddObsever(NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT, OnCheckLoginEvent);
            Warn.UISubmitWarnning.GetInstence().Show(string.Format(this.alertStr, ((string[])x)[1]), NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT, 2.5f, 0.004f, false, "确 定", "取 消");
        }

        private void OnCheckLoginEvent(object x)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PLUGIN_LOGIN_DIALOG_EVENT, x);
            NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT, OnCheckLoginEvent);
        }

        public void Login2(string title, System.Action<object> afterLogin)
        {
            string content = string.Format(alertStr, title);
            // Runs only when the message box is confirmed. It subscribes first and then requests
            // the token, so the resulting user-info notification reaches the handler.
            System.Action commitHandle = delegate ()
            {
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, delegate (object o) {
                    if (afterLogin != null)
                        afterLogin(o);
                    NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, null);
                });
                PluginInterface.SendMessageToPlugin("requireToken", string.Empty, string.Empty);
            };
            //NOTICE:弹窗Left button回调不能为null
            if (ut == null)
                ut = delegate () { };
            UIMessageBox.Show(content, commitHandle, ut, 0f, false);
        }

        /// <summary>
        /// Shared no-op cancel handler, created on the first Login2 call and reused after that.
        /// </summary>
        private static System.Action ut;

       public void Login(string title,  System.Action<object> afterLogin, System.Action commitEvent = null, System.Action cancelEvent = null)
        {

            string content = string.Format(alertStr, title);
            // The dialog result comes back through ON_PLUGIN_LOGIN_DIALOG_EVENT_2 as a string
            // array. Index 1 holds "0" for cancel or "1" for confirm. Int32.Parse throws on
            // non-numeric text, and any other number does nothing.
            Warn.UISubmitWarnning.GetInstence().Show(content, NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT_2, 2.5f, 0.004f, false, "确 定", "取 消");
            NotificationCenter.GetInstance().AddObsever(NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT_2, delegate (object x)
            {
                // The reticle is reopened whichever button was chosen, and also when x is null.
                SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.OpenRecticle();
                NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ON_PLUGIN_LOGIN_DIALOG_EVENT_2, null);
                if (x != null)
                {
                    string[] tmp = (string[])x;
                  int index= Int32.Parse(tmp[1]);
                  if (index == 0)
                  {
                      if (cancelEvent != null)
                      {
                          //取消操作
                          cancelEvent();
                      }
                  }
                  else if (index == 1)
                  {               
                      if (afterLogin == null)
                      {
                          // Swaps a null callback for a no-op, so the handler below can call
                          // afterLogin without a check.
                          afterLogin += delegate(object a)
                          {

                          };
                      }
                      //确定操作
                      if (commitEvent != null)
                      {
                          commitEvent();
                      }
                      action = (object obj) =>
                      {
                          afterLogin(obj);
                          NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, action);
                      };
                      NotificationCenter.GetInstance().AddObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, action);
                      // The subscription above comes first, so the user-info change caused by this
                      // request is not missed.
                      PluginInterface.SendMessageToPlugin("requireToken", string.Empty, string.Empty);
                  }

                }
            });
        }

    }
}
