using System;
using System.Collections;
using System.Collections.Concurrent;
using LitJson;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The match data, one JSON tree under "Data" (see JsonDataContainer), and the only place that
    /// talks to the match server. A pull fetches ServerURL + path + the URL parameter ("?MatchID=4")
    /// and writes the answer at path. The review is the pushes the match has had so far
    /// (ServerURL + "Review" + parameter, an array of {Path, Data}), written in order. Live pushes
    /// come over the launcher app's persistent connection (PluginManager). Listeners get the
    /// written path, for writes at their path or below it, and above it when these give it a value.
    /// </summary>
    public class VRData : VRSingleton<VRData>
    {
        public const string ServerURL = "http://soccer.media-service.example/";
        public const string ReviewPath = "Review";
        public const string PushMessage = "VRData_ReceivePush";
        protected const string Root = "Data";

        protected IDataContainer container = new JsonDataContainer();
        protected ConcurrentQueue<Data> queue = new ConcurrentQueue<Data>();
        protected StringSplitter splitter = new StringSplitter(10);
        protected string urlParameter = string.Empty;
        protected bool pushing;

        public object GetResultWithPath(string path)
        {
            return container.GetWithPath(path);
        }

        public bool ExistWithPath(string path)
        {
            return container.ExistWithPath(path);
        }

        public int GetCountWithPath(string path)
        {
            return container.GetCountWithPath(path);
        }

        public void RegisterListener(string path, Action<string> listener)
        {
            container.GetMsgDispather().AddListener(path, listener);
        }

        public void UnregisterListener(string path, Action<string> listener)
        {
            container.GetMsgDispather().RemoveListner(path, listener);
        }

        /// <summary>
        /// Added to every request from now on; string.Empty for none.
        /// </summary>
        public void SetURLParameter(string parameter)
        {
            urlParameter = parameter;
        }

        /// <summary>
        /// Writes json at path. The container makes no parents, so the root and every missing
        /// parent are written first as empty objects.
        /// </summary>
        public void SetResultWithPaht(string path, string json)
        {
            int cnt = splitter.Split(path, '/');
            string parent = splitter.Results[0];
            if (!container.ExistWithPath(parent))
            {
                container.SetWithPath(parent, "{}");
            }
            for (int i = 1; i < cnt - 1; ++i)
            {
                parent += "/" + splitter.Results[i];
                if (!container.ExistWithPath(parent))
                {
                    container.SetWithPath(parent, "{}");
                }
            }
            container.SetWithPath(path, json);
        }

        /// <summary>
        /// Queues a write from any thread; it is made at the next frame.
        /// </summary>
        public void EnqueueToContainer(Data data)
        {
            queue.Enqueue(data);
        }

        private void Update()
        {
            Data data;
            while (queue.TryDequeue(out data))
            {
                SetResultWithPaht(data.path, data.value);
            }
        }

        /// <summary>
        /// Pulls all paths at once and ends when every answer is in. A failed pull is logged and
        /// leaves its path as it was.
        /// </summary>
        public IEnumerator WaitForPullData(string[] paths)
        {
            WWW[] requests = new WWW[paths.Length];
            for (int i = 0; i < paths.Length; ++i)
            {
                requests[i] = new WWW(ServerURL + paths[i] + urlParameter);
            }
            for (int i = 0; i < paths.Length; ++i)
            {
                yield return requests[i];
                if (string.IsNullOrEmpty(requests[i].error))
                {
                    SetResultWithPaht(paths[i], requests[i].text);
                }
                else
                {
                    Debug.LogErrorFormat("[VRData] pull {0} failed: {1}", paths[i], requests[i].error);
                }
            }
        }

        /// <summary>
        /// Pulls path again, then calls onDone (when given).
        /// </summary>
        public void RefreshData(string path, Action onDone)
        {
            StartCoroutine(Refresh(path, onDone));
        }

        private IEnumerator Refresh(string path, Action onDone)
        {
            yield return WaitForPullData(new string[] { path });
            if (onDone != null)
            {
                onDone();
            }
        }

        /// <summary>
        /// Fetches the match's pushes so far and writes each, in order, so that push listeners
        /// see the match's history before the live pushes.
        /// </summary>
        public IEnumerator WaitForReviewData()
        {
            WWW request = new WWW(ServerURL + ReviewPath + urlParameter);
            yield return request;
            if (!string.IsNullOrEmpty(request.error))
            {
                Debug.LogErrorFormat("[VRData] review failed: {0}", request.error);
                yield break;
            }
            JsonData pushes = JsonMapper.ToObject(request.text);
            for (int i = 0; i < pushes.Count; ++i)
            {
                SetResultWithPaht(pushes[i]["Path"].ToString(), ValueText(pushes[i]["Data"]));
            }
        }

        /// <summary>
        /// Opens the persistent connection for the match of the URL parameter; each push it brings
        /// is written at its path.
        /// </summary>
        public void StartPush()
        {
            if (pushing)
            {
                return;
            }
            pushing = true;
            PluginManager.Dispather.AddListener(PushMessage, OnPush);
            PluginManager.Plugin.StartPersistenConnection(urlParameter);
        }

        public void StopPush()
        {
            if (!pushing)
            {
                return;
            }
            pushing = false;
            PluginManager.Dispather.RemoveListner(PushMessage, OnPush);
            PluginManager.Plugin.StopPersistenConnection();
        }

        private void OnPush(string message)
        {
            JsonData push = JsonMapper.ToObject(message);
            EnqueueToContainer(new Data() { timestamp = -1, path = push["Path"].ToString(), value = ValueText(push["Data"]) });
        }

        // A pushed text is stored as the text itself, not as its JSON literal.
        private static string ValueText(JsonData data)
        {
            return data.IsString ? (string)data : data.ToJson();
        }
    }
}
