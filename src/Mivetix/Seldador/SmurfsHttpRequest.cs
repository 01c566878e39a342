/*
 * Builds full request URLs by joining a route to a test or production host, chosen by the
 * HttpDebug flag of the ApplicationSetting singleton, then passes the URL, data and callbacks to
 * the shared HttpRequest instance. Callers reach it through the lazily created Instance property,
 * and each request reads the flag again, so a change applies to the next call.
 */
using System;
using UnityEngine;
using LitJson;
using Mivetix.Common;


namespace Mivetix.Seldador
{
    /// <summary>
    /// 封装所有Smurfs相关Http请求
    /// </summary>
	public class SmurfsHttpRequest
	{
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static SmurfsHttpRequest _instance;
        private string _smurfsHostTest = "https://vrtest-api.smurfs.example/";
        private string _smurfsHostProduce = "https://vr-api.smurfs.example/";

        public SmurfsHttpRequest()
        {

        }

        public static SmurfsHttpRequest Instance 
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new SmurfsHttpRequest();
                }
                return _instance;
            }
        }

        public void RequestOnPost(string route, JSONObject data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            // The route is appended with no separator; both hosts end in a slash, so a route like
            // "user/login" should not start with one.
            string url = GetSmurfsHostByEnvironment() + route;
            HttpRequest.Instance.RequestOnPostWithForm(url, data, callback, errorBack);
        }


        /// <summary>
        /// Builds the URL the same way as the JSONObject overload, but takes a WWWForm body.
        /// </summary>
        public void RequestOnPost(string route, WWWForm data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            string url = GetSmurfsHostByEnvironment() + route;
            HttpRequest.Instance.RequestOnPostWithForm(url, data, callback, errorBack);
        }


        public void RequestOnGet(string route, JSONObject data, Action<JsonData> callback, Action<JsonData> errorBack)
        {
            string url = GetSmurfsHostByEnvironment() + route;
            HttpRequest.Instance.RequestOnGet(url, data, callback, errorBack);
        }

        private string GetSmurfsHostByEnvironment()
        {
            if (Singleton<ApplicationSetting>.Instance.HttpDebug)
            {
                //Test
                return _smurfsHostTest;
            }

            //Produce
            return _smurfsHostProduce;
        }
	}
}
