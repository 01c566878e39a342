/*
 * Queues file downloads and runs one at a time, and keeps the list of known downloads in
 * PlayerPrefs as JSON. A lazily created singleton holds a waiting queue and one current task, and
 * Update starts the next queued task once the current one has left the Loading state. Each
 * DownloadData record carries one file's metadata and creates its DownLoadTask on demand. Its
 * status callback releases the task, notifies a listener and saves the whole list through
 * StoreInfo. Files are written under a temporary folder and end up in a store folder, both beneath
 * Application.persistentDataPath.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class DownLoadManager : MonoBehaviour
{
    private static DownLoadManager _instance;

    /// <summary>
    /// First-in, first-out queue. PushTask refuses duplicates and Update takes tasks from index 0.
    /// </summary>
    private List<DownLoadTask> _waitingTask = new List<DownLoadTask>();
    private DownLoadTask _currentTask;
    /// <summary>
    /// Cached list of every known download, filled from PlayerPrefs by the first GetDownloadingList
    /// call and null until then.
    /// </summary>
    private WData _listData;
    public string StorePath;
    public string Temporarypath;
    /// <summary>
    /// Priority of keys that AnalysisUrl tries; the first key present in the returned dictionary
    /// wins.
    /// </summary>
    List<string> Order = new List<string>() {"TDA","TDB","SDB","SDA","ST","SD" };

    public static DownLoadManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The first access builds a host GameObject that survives scene loads, then runs
                // Init. The Debug.Log re-enters the getter, but _instance is already set, so it
                // does not recurse.
                _instance = new GameObject().AddComponent<DownLoadManager>();
                DontDestroyOnLoad(_instance);
                _instance.Init();
                Debug.Log(Instance.StorePath);
            }
            return _instance;
        }
    }
    void Update()
    {
        // A new task starts only when there is no current task or the current one is stopped,
        // waiting, complete or in error. This keeps at most one task in the Loading state at a
        // time.
        if (_currentTask == null || _currentTask._DStatu != DownloadStatu.Loading)
        {
            if (_waitingTask.Count > 0)
            {
                DownLoadTask task = _waitingTask[0];
                _waitingTask.RemoveAt(0);
                StartTask(task);
            }
        }
    }
    void OnDestroy()
    {                                       
        StoreInfo();
    }
    public void AnalysisUrl(bool Chargeable,string url,System.Action<string> cb)
    {    
        // Takes the value of the first Order key found and keeps only the text before its first
        // '&'. For example, an entry SDB = "a&b" gives "a". When no key matches, the original url
        // is passed on unchanged, and cb may be null.
        SDKUtil.Instance.GetRealUrl(Chargeable,url,(Dictionary<string, string> urls) =>{
            string realUrl = string.Empty;
            for (int i = 0; i < Order.Count; i++)
             {
                string key=Order[i];
                if(urls.ContainsKey(key))
                 {
                    realUrl=urls[key].Split('&')[0];
                    Debug.Log("realUrl" + realUrl);
                    break;
                 }
             }
            if(realUrl==string.Empty)
             {
                realUrl = url; 
             }
            if(cb !=null)
             {
                cb(realUrl);
             }
        });
    }
    void OnApplicationQuit()
    {                             
        StoreInfo();
    }
    /// <summary>
    /// Writes every entry as a JSON array under "downLoadList". It does nothing if the list was
    /// never loaded, so an empty saved list is never produced by accident. It runs on destroy, on
    /// quit and after every task status change.
    /// </summary>
    public void StoreInfo()
    {
        if (_listData == null)
        {
            return;
        }
        JsonData jdata = new JsonData();
        for (int i = 0; i < _listData.Count; i++)
        {
            DownloadData d = _listData[i] as DownloadData;
            jdata.Add(d.GetJsonData());
        }
        PlayerPrefs.SetString("downLoadList", JsonMapper.ToJson(jdata));
    }
    public void StartTask(DownLoadTask task, bool needPushCurrent = false)
    {
        // Pausing the old task first fires its Stop status. With needPushCurrent it is then
        // re-queued, and Waiting marks it so it resumes later.
        StopCurrent();
        if (_currentTask != null)
        {
            if (needPushCurrent)
            {
                PushTask(_currentTask);
            }
        }
        _currentTask = task;
        _currentTask.Start();
    }
    /// <summary>
    /// Builds the two folder paths. For example, a persistentDataPath of "/data" gives
    /// "/data/store" and "/data/temporarypath". It then loads the saved list and subscribes to
    /// network changes.
    /// </summary>
    public void Init()
    {
        StringBuilder build = new StringBuilder();
        build.Append(Application.persistentDataPath);
        build.Append("/");
        build.Append("store");
        StorePath = build.ToString();                                                              
        build.Remove(0, build.Length);

        build.Append(Application.persistentDataPath);
        build.Append("/");
        build.Append("temporarypath");
        Temporarypath = build.ToString();
        GetDownloadingList();

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.INTERNET_STATUS_CHANGED, ListenNetWorkState);
    }
    public void ListenNetWorkState(object x)
    {
        // Expects a string array whose second element names the network. Shorter arrays are
        // ignored. Any value other than "wifi_router" pauses every queued task, empties the queue
        // and pauses and clears the current task.
        string[] args = x as string[];
        if (args.Length >= 2)
        {
            string identify = args[1];
            if (identify != "wifi_router")
            {
                for (int i = 0; i < _waitingTask.Count; i++)
                {
                    DownLoadTask task = _waitingTask[i];
                    if (task != null)
                    {
                        task.Pause();
                    }
                }
                _waitingTask.Clear();
                StopCurrent();
                _currentTask = null;
            }
        }
    }
    public void PushTask(DownLoadTask task)
    {
        if (!_waitingTask.Contains(task))
        {
            // Waiting fires the status callback before the task joins the queue.
            task.Waiting();
            _waitingTask.Add(task);
        }
    }
    void StopCurrent()
    {
        if (_currentTask != null)
        {
            _currentTask.Pause();
        }
    }
    /// <summary>
    /// For each record, removes it from the list. An unfinished one is also paused and taken off
    /// the queue. Its file is deleted from both folders, then the list is saved and returned.
    /// </summary>
    public WData DeleteListItem(List<DownloadData> arg)
    {
        WData t = GetDownloadingList();
        for (int i = 0; i < arg.Count; i++)
        {
            t.RemoveData(arg[i]);
            if (arg[i].DType != DownloadStatu.Complete)
            {
                arg[i].Pause();
                _waitingTask.Remove(arg[i].GetTask());
            }
            DeleteFile(StorePath, arg[i].Name);
            DeleteFile(Temporarypath, arg[i].Name);
        }
        StoreInfo();
        return t;
    }
    /// <summary>
    /// Missing files are skipped without error.
    /// </summary>
    void DeleteFile(string path,string name)
    {
        if (File.Exists(path + "//" + name))
        {
            File.Delete(path + "//" + name);
        }
    }
    /// <summary>
    /// Linear search by Name that returns the first match or null.
    /// </summary>
    public DownloadData GetDownLoadDataByName(string name)
    {
        WData t = GetDownloadingList();
        for (int i = 0; i < t.Count; i++)
        {
            DownloadData d = t[i] as DownloadData;
            if (d.Name == name)
            {
                return d;
            }
        }
        return null;
    }
    /// <summary>
    /// Parses the saved JSON only once. An empty or absent key yields an empty list, and later
    /// calls return the same cached instance.
    /// </summary>
    public WData GetDownloadingList()
    {
        if (_listData == null)
        {
            string str = PlayerPrefs.GetString("downLoadList");
            _listData = new WData();
            if (str != string.Empty)
            {
                JsonData jdata = JsonMapper.ToObject(str);
                for (int i = 0; i < jdata.Count; i++)
                {
                    DownloadData data = new DownloadData();
                    data.ParseJson(jdata[i]);
                    _listData.AddWData(data);
                }
            }
        }
        return _listData;
    }
    /// <summary>
    /// Detaches the task from the queue and the current slot without pausing it. Called on Complete
    /// or Error, so that Update can start the next task.
    /// </summary>
    public void ReleaseDownloadTask(DownLoadTask task)
    {
        if (_waitingTask.Contains(task))
        {
            _waitingTask.Remove(task);
        }
        if (_currentTask == task)
        {
            _currentTask = null;
        }
        task = null;
    }

    /// <summary>
    /// Clearing _currentTask lets Update start the next queued task on the following frame.
    /// </summary>
    public void Pause(DownLoadTask task)
    {
        if (_waitingTask.Contains(task))
        {
            _waitingTask.Remove(task);
        }
        task.Pause();
        if (task == _currentTask)
        {
            _currentTask = null;
        }
    }
    /// <summary>
    /// Adds the record only when no entry already has the same Name.
    /// </summary>
    void AddFileToLocal(DownloadData data)
    {
        WData t = GetDownloadingList();
        for (int i = 0; i < t.Count; i++)
        {
            DownloadData d = t[i] as DownloadData;
            if (d.Name == data.Name)
            {
                return;
            }
        }
        t.AddWData(data);
    }
    DownloadData ContainsTask(string key)
    {
        WData t = GetDownloadingList();
        for (int i = 0; i < t.Count; i++)
        {
            DownloadData d = t[i] as DownloadData;
            if (d.Name == key)
            {
                return d;
            }
        }
        return null;
    }
    /// <summary>
    /// The file name is the key. An existing record with the same fileName is returned as is, and
    /// the other arguments are ignored. Otherwise a new record is created as Wating, its task is
    /// built, and the record is listed, queued and saved.
    /// </summary>
    public DownloadData DownLoad(string url, string fileName, string picUrl, string videoType,string renderType,string code)
    {
        DownloadData data = ContainsTask(fileName);
        if (data != null)
        {
            return data;
        }
        Debug.Log("downLoadUrl            " + url);
        data = new DownloadData();
        data.PicUrl = picUrl;
        data.DownLoadUrl = url;
        data.Name = fileName;
        data.VideoType = videoType;
        data.RenderType = renderType;
        data.Code = code;
        data.DType = DownloadStatu.Wating;
        DownLoadTask task = data.GetTask();
        AddFileToLocal(data);
        PushTask(task);
        StoreInfo();
        return data;
    }
}

/// <summary>
/// One download record: persisted metadata, progress counters, the lazily built task and one status
/// listener.
/// </summary>
public class DownloadData : WData
{
    public string PicUrl = string.Empty;
    public string DownLoadUrl = string.Empty;
    public string Name = string.Empty;
    public string  VideoType;
    public string RenderType;
    public string Code;
    public long TotalSize;
    public long CurrentDown;
    public DownloadStatu DType = DownloadStatu.Stop;

    private string _playUrl = string.Empty;
    /// <summary>
    /// The value is cached after the first read. For example, "/data/store" and "movie.mp4" give
    /// "/data/store/movie.mp4". Later changes to Name do not update it.
    /// </summary>
    public string PlayUrl
    {
        get
        {
            if (_playUrl == string.Empty)
            {
                _playUrl = string.Format("{0}/{1}", DownLoadManager.Instance.StorePath, Name);
            }
            return _playUrl;
        }
    }

    /// <summary>
    /// Returns 0 while the size is unknown and 1 only once Complete. Otherwise the ratio is capped
    /// at 0.99. For example, 500 of 1000 gives 0.5, while 1000 of 1000 that is not yet Complete
    /// gives 0.99.
    /// </summary>
    public float Process
    {
        get
        {
            float process = 0;
            if (TotalSize == 0)
            {
                return 0;
            }
            if (DType == DownloadStatu.Complete)
            {
                return 1;
            }
            process = (float)CurrentDown / (float)TotalSize;
            process = (process >= 0.99f) ? 0.99f : process;
            return process;
        }
    }

    private DownLoadTask _task;

    public Action<DownloadStatu> DownLoadStaus;
    /// <summary>
    /// Creates the task once and passes the saved TotalSize, so a resumed download can skip the
    /// size lookup. The progress callback updates the counters. The status callback releases the
    /// task on Complete or Error, stores the status, notifies the listener and saves the list.
    /// </summary>
    public DownLoadTask GetTask()
    {
        if (_task == null)
        {
            _task = new DownLoadTask();
            _task.InitLoadTask(DownLoadUrl,DownLoadManager.Instance.StorePath,DownLoadManager.Instance.Temporarypath,Name,(long total,long download) => {
                TotalSize = total;
                CurrentDown = download;
            },
            (DownloadStatu statu) => { 
                if(statu == DownloadStatu.Complete)
                    {
                            DownLoadManager.Instance.ReleaseDownloadTask(_task);
                     }else if(statu == DownloadStatu.Error)
                      {
                            DownLoadManager.Instance.ReleaseDownloadTask(_task);
                      }
                DType = statu;
                Debug.Log(statu);
                if (DownLoadStaus != null)
                {
                    DownLoadStaus(DType);
                }
                DownLoadManager.Instance.StoreInfo();
            }, TotalSize);
        }
        return _task;
    }
    /// <summary>
    /// Assignment replaces any earlier listener rather than adding to it.
    /// </summary>
    public void AddStatuListener(System.Action<DownloadStatu> listener)
    {
        DownLoadStaus = listener;
    }
    /// <summary>
    /// A Complete record only notifies its listener. Stop, Wating or Error start the task at once
    /// and re-queue whatever was running. A record already Loading is left alone.
    /// </summary>
    public void Start()
    {
        if (DType == DownloadStatu.Complete)
        {
            if (DownLoadStaus != null)
            {
                DownLoadStaus(DownloadStatu.Complete);
            }
            return;
        }
        else if (DType == DownloadStatu.Stop || DType == DownloadStatu.Wating || DType == DownloadStatu.Error)
        {
            _task = GetTask();
            DownLoadManager.Instance.StartTask(_task, true);
        }
    }
    public JsonData GetJsonData()
    {
        JsonData j = new JsonData();
        j["downUrl"] = DownLoadUrl;
        j["picUrl"] = PicUrl;
        j["name"] = Name;
        j["totalSize"] = TotalSize;
        j["videoType"] = VideoType;
        j["renderType"] = RenderType;
        j["code"] = Code;
        // Only Complete is kept; every other status is stored as 1.
        j["statu"] = DType == DownloadStatu.Complete ? (int)DownloadStatu.Complete : 1;  
        j["loadedSize"] = CurrentDown;
        return j;
    }
    /// <summary>
    /// Missing keys fall back to defaults: status Stop, video type "2D" and render type "360_2D",
    /// and an empty render type is replaced as well.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        DownLoadUrl = jdata.GetValue("downUrl", string.Empty);
        PicUrl = jdata.GetValue("picUrl", string.Empty);
        Name = jdata.GetValue("name", string.Empty);
        TotalSize = jdata.GetValue("totalSize", 0L);
        CurrentDown = jdata.GetValue("loadedSize", 0L);
        DType = (DownloadStatu)jdata.GetValue("statu", (int)DownloadStatu.Stop);
        VideoType = jdata.GetValue("videoType", "2D");
        RenderType= jdata.GetValue("renderType", "360_2D");
        RenderType = RenderType == string.Empty ? "360_2D" : RenderType;
        Code = jdata.GetValue("code", string.Empty);
    }
    /// <summary>
    /// Maps Name to Title and Code to Id, and marks the detail as cached media.
    /// </summary>
    public VideoDetail GetDetail ()
   {
        VideoDetail t= new VideoDetail ();
        t.Title = Name;
        t.Id = Code;
        t.ContainerStype = ShopWindowType.CacheMedia;
        return t;
    }
     /// <summary>
     /// Only a Loading record becomes Stop and goes through the manager's Pause. The listener is
     /// told the current status in every case.
     /// </summary>
     public void Pause()
    {
       if(DType==DownloadStatu.Loading)
          {
                 DType = DownloadStatu.Stop;
                 DownLoadManager.Instance.Pause(_task);
          }
       if (DownLoadStaus != null)
        {
            DownLoadStaus(DType);
        }
    }
}
