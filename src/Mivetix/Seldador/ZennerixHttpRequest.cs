/*
 * Signs request parameters and sends them to a host chosen by the HttpDebug setting, leaving the
 * transfer to HttpRequest.Instance. The signature is the MD5 hex digest of the unescaped parameter
 * string followed by _cryptoKey. Neither method passes an error callback.
 */
using System;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using LitJson;

namespace Mivetix.Seldador
{
    /// <summary>
    /// Http web 访问模块，单例的访问接口
    /// </summary>
    public class ZennerixHttpRequest
    {
        static ZennerixHttpRequest _instance;

        private string _devHost = "http://api-dev.example/";
        private string _testHost = "http://api-test.example/";
        private string _produceHost = "http://api.example/";

        private string _cryptoKey = "<CRYPTO_KEY>";

        public ZennerixHttpRequest()
        {
        }

        // 单例访问接口
        public static ZennerixHttpRequest Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ZennerixHttpRequest();
                return _instance;
            }
        }

        /// <summary>
        /// Post访问GuangshowService接口
        /// </summary>
        public void ReuqestOnPostWithSign(string route, JSONObject data, Action<JsonData> callback)
        {
            string sData = data.ToWWWGetString();
            // The hash covers the parameters as they are before sign is added; adding sign first
            // would change the signed string.
            string sign = getMD5Hash(sData);

            data.AddField("sign", sign);
            string url = GetHostByEnvironment() + route;
            HttpRequest.Instance.RequestOnPost(url, data, callback, null);
        }

        /// <summary>
        /// Get访问GuangshowService接口
        /// </summary>
        public void RequestOnGetWithSign(string route, JSONObject data, Action<JsonData> callback)
        {
            string sData = data.ToWWWGetString();
            string sign = getMD5Hash(sData);
            string url = GetHostByEnvironment() + route;
            string jdUrlParam = data.ToWWWGetEscapeString();
            // Parameters "a=1" give "a=1&sign=<hash>". With no parameters the separator is dropped
            // and only "sign=<hash>" remains. tempParam always contains "sign=", so the next line
            // always appends "?".
            string tempParam = string.Format("{0}{1}sign={2}", jdUrlParam, !string.IsNullOrEmpty(jdUrlParam) ? "&" : string.Empty, sign);
            string reqUrl = !string.IsNullOrEmpty(tempParam) ? string.Format("{0}?{1}", url, tempParam) : url;
            HttpRequest.Instance.GetRequest(reqUrl, callback, null);
        }

        private string getMD5Hash(string data)
        {
            MD5 md5 = MD5.Create();
            string sData = data + _cryptoKey;
            StringBuilder sb = new StringBuilder();

            // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character
            // string.
            byte [] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sData));
            for (var i = 0; i < hash.Length; i++)
                sb.Append(hash [i].ToString("x2"));

            string str = sb.ToString();
            sb.Length = 0;
            return str;
        }

        // 获取host地址
        private string GetHostByEnvironment()
        {
            // HttpDebug true selects the test host; otherwise the production host is used.
            if (Singleton<ApplicationSetting>.Instance.HttpDebug)
                return _testHost;
            return _produceHost;
        }
    }
}
