// Stand-in for UnityHTTP.Request (not the real library): one request made through the engine's WWW, so
// it goes to GAME_SERVER as every web request of the scripts does; the callback runs on the main thread.
using System;
using System.IO;
using UnityEngine;

namespace UnityHTTP
{
    public class Response
    {
        public int status;
        public byte[] bytes = new byte[0];

        public string Text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public class Request
    {
        public string method;
        public Uri uri;
        public Stream byteStream;
        public string logPrefix = "";
        // Null until an answer came; an HTTP error status or a failed connection sets exception.
        public Response response;
        public Exception exception;
        public bool isDone;

        public Request(string method)
        {
            this.method = method;
        }

        public Request(string method, string uri) : this(method)
        {
            this.uri = new Uri(uri);
        }

        public void Send(Action<Request> callback)
        {
            byte[] body = null;
            if (method == "POST")
            {
                var copy = new MemoryStream();
                if (byteStream != null) byteStream.CopyTo(copy);
                body = copy.ToArray();
            }
            var www = new WWW(uri.ToString(), body);
            Action poll = null;
            poll = () =>
            {
                if (!www.isDone) return;
                EngineLoop.BeforeFrame -= poll;
                isDone = true;
                if (string.IsNullOrEmpty(www.error)) response = new Response { status = 200, bytes = www.bytes };
                else exception = new Exception(www.error);
                Debug.Log("[" + logPrefix + "] " + method + " " + uri + (exception == null ? "" : " : " + www.error));
                if (callback != null) callback(this);
            };
            EngineLoop.BeforeFrame += poll;
        }
    }

}
