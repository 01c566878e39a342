/*
 * Base class for request types. A subclass fills m_sendHashData, often in an Encode override;
 * SendRequest then calls Encode to build SendUrl and the body, and queues the request on the
 * shared HttpRequester. For GET the entries become a query string; for POST they become either a
 * JSON body or WWWForm fields, chosen by bUsePostJosn, and SendRequest uses the same flag to pick
 * which body to pass. OnReceiveData turns the reply into a string, runs Decode, stops if the
 * checksum check failed, and otherwise calls OnRequestSuccess or OnRequestFailed depending on
 * StatusValid. Each base handler only hides the waiting indicator.
 */
using System;
using System.Collections;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;
using Http;


namespace RallaLia.Http
{
    public class HttpBase
    {
        
        public CookieContainer cookieContainer;
        private string questMethod;
        protected string m_SendUrl;
        private string m_szUrl;
        private string m_strPostContent;
        private WWWForm m_postForm;
        /// <summary>
        /// Static, so one hasher is shared by all instances; Decode uses it to hash the payload
        /// joined with the key.
        /// </summary>
        static protected MD5 md5 = new MD5CryptoServiceProvider();
        /// <summary>
        /// When true, Decode expects the reply as a base64 payload and a hex MD5, joined by an
        /// underscore.
        /// </summary>
        public bool bUseEncryption=false;
        protected Hashtable m_sendHashData = new Hashtable();
        public bool bUsePostJosn;
        /// <summary>
        /// OnReceiveData sets this to true on each reply; Decode or the exception handlers clear it
        /// to stop further processing.
        /// </summary>
        private bool m_bMd5Matched = true;
        /// <summary>
        /// Holds what OnRequestSuccess receives: the raw reply, or the decoded payload when
        /// encryption is on.
        /// </summary>
        private string m_strDecodedData;
        
        protected string strEncryptKey="ENCRYPT_KEY_PLACEHOLDER";
        
        public enum QuestMethod
        {
            QuestMethod_Get,
            QuestMethod_Post
        }

        protected int Status { get; set; }

        public Hashtable SendData
        {
            get { return m_sendHashData; }
        }

        public virtual void Encode()
        {
            
            // Method is compared with exact upper-case strings; any other value builds neither a
            // SendUrl nor a body, so SendUrl keeps its previous value.
            if (Method == "GET")
            {
                // 构造GET测试数据

                StringBuilder strB = new StringBuilder(url);
                bool isFirst = true;
                // Only values are escaped, and pairs follow Hashtable enumeration order rather
                // than insertion order. For example, entries a=1 and b=2 on url u give u?a=1&b=2
                // or u?b=2&a=1.
                foreach (DictionaryEntry dictionaryEntry in m_sendHashData)
                {
                    if (isFirst)
                    {
                        strB.Append('?');
                        isFirst = false;
                    }
                    else
                    {
                        strB.Append("&");
                    }
                    strB.Append(dictionaryEntry.Key.ToString());
                    strB.Append('=');
                    strB.Append(WWW.EscapeURL(dictionaryEntry.Value.ToString()));
                }
                SendUrl = strB.ToString();
            }
            else if (Method == "POST")
            {
                // A new form is created on each POST encode, so fields from an earlier send do not
                // carry over.
                m_postForm = new WWWForm();
                SendUrl = url;
                // 构造POST测试数据
                if (bUsePostJosn)
                {
                    // Serialises the whole table as one JSON object; postData later sends it as
                    // UTF-8 bytes.
                    m_strPostContent = JsonMapper.ToJson(m_sendHashData);
                }
                else
                {
                    foreach (DictionaryEntry dictionaryEntry in m_sendHashData)
                    {
                        m_postForm.AddField(dictionaryEntry.Key.ToString(), dictionaryEntry.Value.ToString());
                    }   
                }
            }
            
        }

        public virtual void Decode(string stringCode)
        {
            if (bUseEncryption)
            {
               //array[0]为数据，array[1]为md5结果
                string[] array = stringCode.Split('_');
                // With no underscore, array[1] does not exist, and a bad base64 part throws
                // FormatException; OnReceiveData catches both and treats them as an MD5 failure.
                var temp1 = Convert.FromBase64String(array[0]);
                string temp2 = Encoding.UTF8.GetString(temp1);
                // The expected checksum is the MD5 of the decoded text with strEncryptKey
                // appended, written as lowercase hex: 16 hash bytes give 32 characters.
                string temp3 = temp2 + strEncryptKey;
                byte[] md5result = md5.ComputeHash(Encoding.UTF8.GetBytes(temp3));
                StringBuilder strB = new StringBuilder();
                for (int index = 0; index < md5result.Length; index++)
                {
                    strB.Append(md5result[index].ToString("x2"));
                }
                // The comparison is case-sensitive, so the sender's hex must also be lowercase.
                if (String.Compare(strB.ToString(),array[1])!=0)
                {
                    m_bMd5Matched = false;
                    OnMd5Failed();
                    return ;
                }
                // The decoded payload is kept only on a match; without encryption m_strDecodedData
                // stays the raw reply set by OnReceiveData.
                m_strDecodedData = temp2;
            }
        }
 
        private byte[] postData
        {
            get
            {
                // Only POST has a body, taken from m_strPostContent, which Encode fills in JSON
                // mode.
                if (Method == "GET")
                {
                    return null;
                }
                else if (Method == "POST")
                {
                    return Encoding.UTF8.GetBytes(m_strPostContent);
                }
                return null;
            }
        }


        public string url
        {
            get
            {
                return m_szUrl;
            }
            set
            {
                m_szUrl = value;
            }
        }

        public string SendUrl
        {
            get { return m_SendUrl; }
            set { m_SendUrl = value; }
        }

        public string Method
        {
            get { return questMethod; }
            set { questMethod = value; }
        }

        public string name
        {
            // Gives the full name of the runtime type, so each subclass reports its own name.
            get { return GetType().ToString(); }
        }

        /// <summary>  
        /// 判断返回值是否合法  
        /// </summary>  
        protected virtual bool StatusValid()
        {
            // A subclass can override this; a false result sends the reply to OnRequestFailed with
            // the current Status.
            return true;
        }

        protected void OnReceiveData(byte[] bytes)
        {
            string stringData=Encoding.UTF8.GetString(bytes);
            // Both fields are reset before Decode, so the result of an earlier reply cannot carry
            // into this one.
            m_bMd5Matched = true;
            m_strDecodedData = stringData;
            try
            {
                Decode(stringData);
            }
            catch (JsonException e)
            {
                Debug.LogException(e);
                Debug.LogWarning(string.Format("[JsonDecodeFailed] {0}", stringData));
            
            }
            catch (FormatException e)
            {
                Debug.LogException(e);
                m_bMd5Matched = false;
                OnMd5Failed();
            }
            catch (IndexOutOfRangeException e)
            {
                Debug.LogException(e);
                m_bMd5Matched = false;
                OnMd5Failed();
            }

            if (!m_bMd5Matched)
            {
                return;
            }
      
            if (StatusValid())
            {
                OnRequestSuccess(m_strDecodedData);
            }
            else
            {
                OnRequestFailed(Status);
            }
        }
        


        public bool SendRequest(bool showWaiting= false)
        {
            // Each base handler hides the indicator again, so an override that skips its base call
            // leaves it on screen.
            if(showWaiting)global::Http.HttpWaitting.Show();

            // Must run before queuing, because it produces SendUrl and the body passed below.
            Encode();

            Debug.Log("[SendHttp] " + SendUrl);
            if (bUsePostJosn)
            {
                Singleton<HttpRequester>.Instance.AddRequest(SendUrl, OnReceiveData, OnNetError, Method, postData);
            }
            else
            {
                Singleton<HttpRequester>.Instance.AddRequest(SendUrl, OnReceiveData, OnNetError, Method, m_postForm);
            }
            // Returns true in every case; outcomes are reported only through the callbacks.
            return true;
        }



        public virtual void OnNetError()
        {
            HttpWaitting.Hide();
        }


        /// <summary>
        /// 处理成功消息
        /// </summary>
        /// <param name="jsonString"></param>
        public virtual void OnRequestSuccess(string jsonString)
        {
            HttpWaitting.Hide();
        }
        /// <summary>
        /// 处理异常消息
        /// </summary>
        /// <param name="status"></param>
        public virtual void OnRequestFailed(int status)
        {
            HttpWaitting.Hide();
        }
        /// <summary>
        /// 响应被取消
        /// </summary>
        public virtual void OnRequestDisposed()
        {
            HttpWaitting.Hide();
        }
        public virtual void OnMd5Failed()
        {
            HttpWaitting.Hide();
        }

    }


}
