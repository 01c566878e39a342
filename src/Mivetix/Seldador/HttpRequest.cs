/*
 * Turns JSON-object parameters into HTTP requests and the responses back into LitJson data. The
 * public entry points serialize parameters as a query string, a raw UTF-8 POST body or a WWWForm.
 * Each then hands the request to the shared Singleton<HttpRequester> through one of three private
 * senders. On success the response bytes are decoded as UTF-8, parsed with JsonMapper.ToObject and
 * passed to callback. On failure errorBack, when given, is called with null, so callers never
 * receive error detail.
 */
using UnityEngine;
using System;
using System.Text;
using LitJson;

namespace Mivetix.Seldador
{
    public class HttpRequest
    {
        static HttpRequest _instance;

        public HttpRequest()
        {
        }

        /// <summary>
        /// 单例访问接口
        /// </summary>
        public static HttpRequest Instance
        {
            get
            {
                // Creates the shared instance on first access; every later access returns the same
                // object.
                if (_instance == null)
                    _instance = new HttpRequest();
                return _instance;
            }
        }

        /// <summary>
        /// Post访问推荐服务接口
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="callback">Callback.</param>
        public void RequestOnPost(string url, JSONObject data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            // The whole object becomes one string via ToWWWPostString(false) and goes out as a raw
            // UTF-8 body, not as separate form fields.
            string sData = data.ToWWWPostString(false);
            byte [] reqbuff = Encoding.UTF8.GetBytes(sData);
            PostRequest(url, reqbuff, callback, errorBack);
        }

        public void RequestOnPostWithForm(string url, JSONObject data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            // Each top-level key of data becomes its own form field.
            WWWForm sendForm = JsonObjectToForm(data);
            PostRequestWithForm(url, sendForm, callback, errorBack);
        }

        /// <summary>
        /// Requests the on post with form.
        /// </summary>
        public void RequestOnPostWithForm(string url, WWWForm data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            PostRequestWithForm(url, data, callback, errorBack);
        }

        /// <summary>
        /// Get访问推荐服务接口
        /// </summary>
        /// <param name="url">Url.</param>
        /// <param name="data">Data.</param>
        /// <param name="callback">Callback.</param>
        public void RequestOnGet(string url, JSONObject data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            string reqUrl = url;
            string jdUrlParam = data.ToWWWGetEscapeString();
            // With no parameters the URL is used as given, so no lone "?" is appended; url "/a"
            // with parameter a=1 gives "/a?a=1".
            if (jdUrlParam != string.Empty)
            {
                reqUrl = string.Format("{0}?{1}", url, jdUrlParam);
            }
            GetRequest(reqUrl, callback, errorBack);           
        }

        UnityEngine.WWWForm JsonObjectToForm(JSONObject jo)
        {
            UnityEngine.WWWForm ret = new UnityEngine.WWWForm();
            // Only top-level keys are copied, and each value is sent as its ToString() text, so a
            // nested object arrives as one field.
            foreach (string key in jo.keys)
                ret.AddField(key, jo [key].ToString());
            return ret;
        }

        #region private
        /// <summary>
        /// 普通Get访问方式
        /// </summary>
        public void GetRequest(string url, Action<JsonData> callback, Action<JsonData> errorBack)
        {           
            // Public although it sits in the private region, because ZennerixHttpRequest calls it
            // with a URL that already carries its query string. The success lambda calls callback
            // without a null check, so callback is required here and in PostRequest.
            Singleton<HttpRequester>.Instance.AddRequest(url, 
                (result) =>
                {
                    string strData = Encoding.UTF8.GetString(result);
                    // A body that is not valid JSON makes ToObject throw before callback runs.
                    JsonData jd = JsonMapper.ToObject(strData);
                    callback(jd);
                },
                () =>
                {
                    if (errorBack != null)
                        errorBack(null);
                }, "GET", null, null
            );
        }

        void PostRequest(string url, byte [] sendBytes, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            Singleton<HttpRequester>.Instance.AddRequest(url, 
                (result) =>
                {
                    string strData = Encoding.UTF8.GetString(result);
                    JsonData jd = JsonMapper.ToObject(strData);
                    callback(jd);
                }, 
                () =>
                {
                    if (errorBack != null)
                        errorBack(null);
                }, "POST", sendBytes, null);
        }
        /// <summary>
        /// WWW Post表单
        /// </summary>
        void PostRequestWithForm(string url, WWWForm form, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            Singleton<HttpRequester>.Instance.AddRequest(url, 
                (result) =>
                {
                    string strData = Encoding.UTF8.GetString(result);
                    JsonData jd = JsonMapper.ToObject(strData);

                    // Unlike the GET and raw-POST senders, the form sender accepts a null
                    // callback.
                    if (callback != null)
                        callback(jd);
                }, 
                () =>
                {
                    if (errorBack != null)
                        errorBack(null);
                }, 
                "POST", form);
        }
        #endregion
    }
}
