/*
 * A single shared login request. GetInstance creates the one instance on first use behind the
 * private constructor, and the caller fills m_stSendData before calling SendRequest. The Encode
 * override copies the user name and password into the send table under the keys username and
 * password, then lets the base build the GET query or POST body. The other overrides only forward
 * to the base.
 */
using UnityEngine;

namespace RallaLia.Http
{
    /// <summary>
    /// HTTP请求类: HTTP LoginTest
    /// </summary>
    public class HttpTest:HttpBase
    {
        private static HttpTest s_HttpTest;
        public struct at
        {
            public string m_szUserName;
            public string m_szPassword;
        }
        public struct ReceiveData
        {
            public long m_nUserID;
            public string m_szUserName;
            public string m_szLoginToken;
        }

        public at m_stSendData;
        public ReceiveData m_stReceiveData;

        private HttpTest()
        {
        }

        public static HttpTest GetInstance()
        {
            if (s_HttpTest == null)
            {
                s_HttpTest = new HttpTest();
            }
            return s_HttpTest;
        }

        #region 实现HttpBase类虚函数

        public override void Encode()
        {
            // Runs on every send, so the current field values overwrite the entries from the last
            // request.
            m_sendHashData["username"] = m_stSendData.m_szUserName;
            m_sendHashData["password"] = m_stSendData.m_szPassword;
            base.Encode();
        }
        public override void Decode(string stringCode)
        {
            base.Decode(stringCode);
        }
      
        public override void OnRequestSuccess(string jsonString)
        {
            base.OnRequestSuccess(jsonString);
        }

      public override void OnRequestFailed(int status)
        {
            base.OnRequestFailed(status);
        }      
        #endregion
    }

}
