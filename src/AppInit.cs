/*
 * Starts up the VR launcher scene. Start turns on logging for debug builds only, creates the VR
 * application and configures the three plugin tools. It also hides both splash panels and, when
 * the local check reports no login, sends a user-info request. After that it waits for
 * MANAGER2LAUNCHER_START_SCENE notifications, whose string[] payload selects one of three paths in
 * StartScene: a splash sequence that opens the VR player scene, direct playback of a movie
 * described by JSON, or the soccer splash once ApplicationSetting has fetched its download URL.
 * The splash sequence reads PluginDataManager's login state and userInfo to choose between the
 * welcome panel, with nickname and avatar, and the logged-out panel.
 */
using LitJson;
using RallaLia;
using RallaLia.UI;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.Data;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class AppInit : MonoBehaviour
{
    GameObject m_SplashLoginAni;
    GameObject m_SplashUnLoginAni;
    RawImage UserIcon;
    Text UserText;

    bool isStartPlayer = false;

    void Start()
    {
        Debug.logger.logEnabled = Debug.isDebugBuild;
        VRApplication.Create();
        VRApplication.Instance.AllowAbruptExit(false);
        ActivityLogMgr.Instance.Init();
        //初始化界面
        if (m_SplashLoginAni == null)
        {
            // Both panels start hidden; StartVRPlayer later turns on exactly one of them after its
            // first delay.
            m_SplashLoginAni = gameObject.transform.Find("LoginIcon").gameObject;
            m_SplashLoginAni.SetActive(false);
        }
        if (m_SplashUnLoginAni == null)
        {
            m_SplashUnLoginAni = gameObject.transform.Find("UnLoginIcon").gameObject;
            m_SplashUnLoginAni.SetActive(false);
        }
        //头像UI
        if (UserIcon == null && m_SplashLoginAni != null)
        {
            // These paths are relative to the LoginIcon object found above, which is why the
            // LoginIcon segment appears twice.
            UserIcon = m_SplashLoginAni.transform.Find("LoginIcon/User_iconMask/User_icon").gameObject.GetComponent<RawImage>();
        }
        //用户名ui
        if (UserText == null && m_SplashLoginAni != null)
        {
            UserText = m_SplashLoginAni.transform.Find("LoginIcon/Welcome").gameObject.GetComponent<Text>();
        }

        //验证是否需要登录
        bool blogin = PluginDataManager.GetInstance().isLogin(); //本地验证
        // Login only starts an HTTP request, and Start carries on without waiting for its answer.
        if (blogin == false)
        {
            Login(); //登录
        }

        PluginInterface.InitConfigure("LocalMediaTool");
        PluginInterface.InitConfigure("Convertor3DTool");
        PluginInterface.InitConfigure("SettingTool");

        Singleton<PersistentConnectManager>.Instance.StartConnection();

        // 点击回退键时，如果场景栈为空，则退到launcher
        Singleton<ContextManager>.Instance.OnScnenStackWillEmpty = () =>
        {
            VrInterface.DoExitToLauncher();
        };
        //监听播放视频
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.MANAGER2LAUNCHER_START_SCENE, StartScene);

        // 点击回退到关于界面
        Singleton<ContextManager>.Instance.OnScnenStackWillEmpty = () =>
        {
            // Runs when the back key would empty the scene stack. It notifies the manager side,
            // returns to the splash and then closes the plugin application.
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.UNITY_BACKTO_MANAGER);
            Singleton<ContextManager>.Instance.BackToSplash();
            PluginInterface.CloseApplication();
        };

        VRUtil.DisplayOrHideReticle(true);
    }

    //回中释放
    void OnRecenter()
    {
        VrInterface.Recenter();
    }

    //登录
    void Login()
    {
        //调用数据缓存
        PlayerPref playerpref = new PlayerPref("LoginToken");
        string token = playerpref.GetString("accesstoken");
        string refreshToken = playerpref.GetString("refreshtoken");

        // Both stored tokens must be non-empty, but only the access token and the device token go
        // into the request; the refresh token only decides whether the request is sent.
        if (token.Length > 0 && refreshToken.Length > 0)
        {
            HttpGetUserInfo httpGetUserInfo = HttpGetUserInfo.GetInstance();
            HttpGetUserInfo.SendData request = new HttpGetUserInfo.SendData();
            request.accesstoken = token; //添加到json类里
            httpGetUserInfo.mark = "getUserInfo";
            request.device_id = PluginInterface.getDeviceToken();
            httpGetUserInfo.m_stSendData = request;
            httpGetUserInfo.SendRequest(false);
        }
    }

    void OnDestroy()
    {
        // Removes the same handler that Start added, so a destroyed component no longer receives
        // start-scene notifications.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.MANAGER2LAUNCHER_START_SCENE, StartScene);
    }

    protected void StartScene(object x)
    {
        // The payload is a string array: index 1 holds the scene type, and "startPlayer" needs at
        // least four entries because index 3 carries the movie JSON. A shorter array makes the
        // indexing throw.
        string[] param = (string[])x;
        string sceneType = param[1];
        Debug.Log("StartScene() ==== sceneType = " + sceneType);
        switch (sceneType)
        {
            case "startScene":

                StartCoroutine(StartVRPlayer());


                break;
            case "startPlayer":
                string defaultTag = param[2];
                string jsonFromApp = param[3];

                GetAppToUnityMovieInfo(jsonFromApp);
                Debug.LogError("MediaInfo =" + PluginDataManager.GetInstance().mediaInfo.ToString());

                MovieMgr.Instance.PlayVideoFromCallback(PluginDataManager.GetInstance().mediaInfo);
                break;
            case "startSoccerVR":
                // The coroutine is started by name, so the whole string array arrives as its
                // single argument and is later passed on as the soccer splash's "initData" bundle.
                StartCoroutine("DelayUrlSoccer", param);
                break;
        }

        // This runs for every scene type, including ones no case matches. The plugin therefore
        // hears SceneReady right after dispatch, before any started coroutine has finished.
        PluginInterface.SendMessageToPlugin("SceneReady", string.Empty, string.Empty);
    }

    IEnumerator DelayUrlSoccer(string[] param)
    {
        // IsAndroidManifestUrlGet is set in ApplicationSetting's download-URL callback. Until that
        // happens the soccer splash is never shown, and there is no timeout.
        yield return new WaitUntil(() => Singleton<ApplicationSetting>.Instance.IsAndroidManifestUrlGet);
        ContextDefine.scene_soccerVR_Splash.AddBundle("initData", param);
        Singleton<ContextManager>.Instance.Show(ContextDefine.scene_soccerVR_Splash);
    }

    protected void ShowLauncherScne()
    {
        Singleton<ContextManager>.Instance.Show(ContextDefine.scene_VRPlayer);
    }
    IEnumerator StartVRPlayer()
    {
        // This flag makes the splash sequence run only once per component. Later "startScene"
        // notifications still send SceneReady but show nothing new.
        if(isStartPlayer)
        {
            yield break;
        }
        isStartPlayer = true;
        //显示splash

        yield return new WaitForSeconds(2);



        // The timeline is a 2 s wait, then the panel that matches the login state at that moment,
        // then 3 s more before the VR player scene opens, about 5 s in all.
        if (PluginDataManager.GetInstance().isLogin())
        {
            //显示loading页面
            if (m_SplashLoginAni != null)
            {
                m_SplashLoginAni.SetActive(true);
                SetUserInfo();
            }

        }
        else
        {
            //显示loading页面
            if (m_SplashUnLoginAni != null)
            {
                m_SplashUnLoginAni.SetActive(true);
            }

        }

        yield return new WaitForSeconds(3);

        //相应splash动画结束，开始加载场景

        ShowLauncherScne();
    }

    private void GetAppToUnityMovieInfo(string Json)
    {

        // movieFormat, movieMode, movieQuality, movieSource, progress, sid, title, videoType and
        // path are read without a ContainsKey check, so the JSON must contain them. The remaining
        // keys are optional.
        JsonData movieInfo = JsonMapper.ToObject(Json);

        // A new MediaInfo is created on every call, so nothing set by a previous movie stays in
        // the object being filled.
        PluginDataManager.GetInstance().mediaInfo = new MediaInfo();

        PluginDataManager.GetInstance().mediaInfo.movieFormat = movieInfo["movieFormat"].ToString();
        PluginDataManager.GetInstance().mediaInfo.movieMode = movieInfo["movieMode"].ToString();
        PluginDataManager.GetInstance().mediaInfo.movieQuality = movieInfo["movieQuality"].ToString();
        PluginDataManager.GetInstance().mediaInfo.movieSource = movieInfo["movieSource"].ToString();

        PluginDataManager.GetInstance().mediaInfo.progress = float.Parse(movieInfo["progress"].ToString());

        if (JsonDataExt.ContainsKey(movieInfo, "renderType"))
        {
            PluginDataManager.GetInstance().mediaInfo.renderType = movieInfo["renderType"].ToString();
        }


        PluginDataManager.GetInstance().mediaInfo.sid = movieInfo["sid"].ToString();
        PluginDataManager.GetInstance().mediaInfo.title = movieInfo["title"].ToString();

        if (JsonDataExt.ContainsKey(movieInfo, "videoTag"))
        {
            PluginDataManager.GetInstance().mediaInfo.videoTag = movieInfo["videoTag"].ToString();
        }
        else
        {
            PluginDataManager.GetInstance().mediaInfo.videoTag = string.Empty;
        }
        PluginDataManager.GetInstance().mediaInfo.videoType = movieInfo["videoType"].ToString();


        // The path array is turned back into JSON text and parsed again. Each entry must carry
        // bittype, url and renderType, and its renderType is stored per URL, separate from the
        // optional top-level one.
        string pathJson = movieInfo["path"].ToJson();

        JsonData pathData = JsonMapper.ToObject(pathJson);
        for (int i = 0; i < pathData.Count; ++i)
        {
            PlayModelApp playModel = new PlayModelApp();
            playModel.Quality = pathData[i]["bittype"].ToString();
            playModel.Url = pathData[i]["url"].ToString();
            playModel.renderType = pathData[i]["renderType"].ToString();
            PluginDataManager.GetInstance().mediaInfo.PathUrls.Add(playModel);
        }

        // dramaInfo is only read for movieSource "DRAMA", and, like payModel, it is stored as JSON
        // text without further parsing here.
        if (movieInfo["movieSource"].ToString().Equals("DRAMA"))
        {
            PluginDataManager.GetInstance().mediaInfo.dramaInfo = movieInfo["dramaInfo"].ToJson();
            Debug.Log("dramaInfo = " + PluginDataManager.GetInstance().mediaInfo.dramaInfo);
        }

        Debug.Log("payModel = ");
        if (JsonDataExt.ContainsKey(movieInfo, "payModel"))
        {
            PluginDataManager.GetInstance().mediaInfo.payModel = movieInfo["payModel"].ToJson();
            Debug.Log("dramaInfo = " + PluginDataManager.GetInstance().mediaInfo.payModel);
        }

        if (JsonDataExt.ContainsKey(movieInfo, "playCount"))
        {
            // playCount and isChargeable go through int.Parse, so a value that is not integer text
            // throws here.
            PluginDataManager.GetInstance().mediaInfo.playCount = int.Parse(movieInfo["playCount"].ToString());
        }

        if (JsonDataExt.ContainsKey(movieInfo, "isChargeable"))
        {
            PluginDataManager.GetInstance().mediaInfo.isChargeable = int.Parse(movieInfo["isChargeable"].ToString());
        }
		if (JsonDataExt.ContainsKey(movieInfo, "videoFormat"))
		{
            PluginDataManager.GetInstance().mediaInfo.videoFormat = movieInfo["videoFormat"].ToString();
        }

        if (JsonDataExt.ContainsKey(movieInfo, "contentType"))
        {
            PluginDataManager.GetInstance().mediaInfo.contentType = movieInfo["contentType"].ToString();
        }
    }

    /// <summary>
    /// Adds a space after every character. For example, "ab" has length 2, so a 4-char buffer is
    /// filled as 'a',' ','b',' ', giving "a b ". An empty string gives an empty result.
    /// </summary>
    public string appendSpace(string para)
    {
        int len = para.Length;
        char[] chr = new char[len << 1];
        int i = 0, j = 0;
        while (i < len)
        {
            chr[j] = para[i];
            chr[j + 1] = ' ';
            ++i;
            j = i << 1;
        }
        return new string(chr);
    }

    //设置用户信息
    private void SetUserInfo()
    {
        // Without userInfo the welcome panel stays visible but keeps its default name and icon.
        if (PluginDataManager.GetInstance().userInfo == null)
        {
            return;
        }
        // The nickname is spaced out so that it matches the spaced-out greeting that follows it.
        UserText.text = string.Format("{0}, 欢 迎 回 来", appendSpace(PluginDataManager.GetInstance().userInfo.nickname));
        string headUrl = PluginDataManager.GetInstance().userInfo.avater;
        Debug.Log("解码前url===>" + headUrl);
        // The avatar URL is unescaped before loading, so percent-encoded characters become literal
        // ones.
        string decodeUrl = WWW.UnEscapeURL(headUrl);
        Debug.Log("解码后ur==>" + decodeUrl);

        Task task = new Task(GetTexture(decodeUrl), false, true);
    }

    protected IEnumerator GetTexture(string url)
    {
        // A 128×128 head icon is requested. The texture is applied only if the load finished and
        // the icon component was found in Start.
        TexureResult result = TextureManager.LoadHeadIconAsync(url, 128, 128);
        yield return result;
        if (result.isDone && UserIcon != null)
        {
            UserIcon.texture = result.texture;
        }
    }


}
