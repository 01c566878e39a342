/*
 * Drives the branching interaction flow of the current video. Node data comes from
 * guiRootManager's cache in Awake or from GetInteractSceneData in OnEnable; UpdateCodeAndChildren
 * makes one node current, and ShowCommonRoot turns its children into item buttons under the normal
 * or hot root. ClickItem, ClickLastPlay and the notification-driven PlayNextMovie all end in
 * EndPlayHandle, which makes the chosen node current. nextPlayNode carries the pending choice
 * between these calls, and the static parentCode is a stack of codes that ClickLastPlay pops.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 互动管理器  整体控制器
/// </summary>
public class CinemaInteractManager : MonoBehaviour
{
    /// <summary>
    /// 正常模式显示root
    /// </summary>
    public GameObject CommonRoot;

    /// <summary>
    /// 正常模式显示Item
    /// </summary>
    public GameObject CommonItem;
    /// <summary>
    /// 上一个挂件
    /// </summary>
    public GameObject BtnLastPlay;
    /// <summary>
    /// 热点模式显示root
    /// </summary>
    public GameObject HotRoot;

    /// <summary>
    /// 热点模式显示Item
    /// </summary>
    public GameObject HotItem;

    /// <summary>
    /// 互动某某时刻提示
    /// </summary>
    public Text TitleTip;

    /// <summary>
    /// 互动数据
    /// </summary>
    private CinemaInteractData mCinemaInteraData;

    /// <summary>
    /// 互动模式 0.普通 1.热点
    /// </summary>
    private int InractMode;
   
    /// <summary>
    /// 当前互动Code
    /// </summary>
    public static string cCode;
    /// <summary>
    /// 父级互动Code列表
    /// </summary>
    static public List<string> parentCode = new List<string>();

    /// <summary>
    /// 孩子Code在线列表
    /// </summary>
    private List<string> childrenCode = new List<string>();

    /// <summary>
    /// 当前名字
    /// </summary>
    private string cName;

    /// <summary>
    /// 当前提示语
    /// </summary>
    private string cTip;

    /// <summary>
    /// 默认
    /// </summary>
    private string defaultItem;

    /// <summary>
    /// 是否显示默认互动
    /// </summary>
    private bool defaultisVisible;

    /// <summary>
    /// 持续时间
    /// </summary>
    private int duration;

    Hashtable mHashtable = new Hashtable();

    /// <summary>
    /// Items spawned by InitItemData; ShowCommonRoot destroys and clears them first, so buttons
    /// from the previous node do not pile up.
    /// </summary>
    private List<GameObject> listItem = new List<GameObject>();


    /// <summary>
    /// 整体显示Root
    /// </summary>
    public void ShowCommonRoot()
    {

        for (int i = 0; i < listItem.Count; i++)
        {
            Destroy(listItem[i]);
        }
        listItem.Clear();

        List<NODES> retNodes = GetChildNodes();

        TitleTip.gameObject.SetActive(false);
        // The tip is set here but shown only by ShowNormalRoot; the hot, zero-child and one-child
        // paths keep it hidden.
        TitleTip.text = cTip;

        // Preselects the node whose code equals defaultItem (searching data.nodes only), so with
        // zero children that node is what PlayNextMovie plays; if none matches, nextPlayNode keeps
        // its previous value.
        DefaultItemCountDown();
   
        //显示上级按钮

        if (parentCode.Count > 0)
        {
            BtnLastPlay.SetActive(true);
        }
        else
        {
            BtnLastPlay.SetActive(false);
        }
        if (retNodes.Count == 0)//什么都不干
        {
             return;
        }
        else if(retNodes.Count == 1)//默认play
        {
            nextPlayNode = retNodes[0];
            // This call replaces the single child with the default node whenever one is found, so
            // the child is kept only when no node in data.nodes has code defaultItem. Example:
            // only child b, defaultItem a present in nodes, ends with nextPlayNode = a.
            DefaultItemCountDown();
            return;
        }
        else//显示互动结点
        {
            Debug.Log("InractMode2 = "+InractMode);
            // Any mode other than 0 uses the hot layout.
            if (InractMode == 0)
            {
                ShowNormalRoot(retNodes);
            }
            else
            {
                ShowHotRoot(retNodes);
            }
            return;
        }
       
    }

    public void ShowNormalRoot(List<NODES> retNodes)
    {
        HotRoot.SetActive(false);
        CommonRoot.SetActive(true);
        TitleTip.gameObject.SetActive(true);
        for (int i = 0; i < retNodes.Count; i++)
        {
            InitItemData(retNodes[i], CommonRoot, CommonItem);
        }
        
    }

    public void ShowHotRoot(List<NODES> retNodes)
    {
        CommonRoot.SetActive(false);
        TitleTip.gameObject.SetActive(false);
        HotRoot.SetActive(true);
        for (int i = 0; i < retNodes.Count; i++)
        {
            InitItemData(retNodes[i], HotRoot, HotItem);
        }
    }

    private void DefaultItemCountDown()
    {
        for (int i = 0; i < mCinemaInteraData.data.nodes.Count; i++)
        {
            if (mCinemaInteraData.data.nodes[i].code == defaultItem)
            {
                nextPlayNode = mCinemaInteraData.data.nodes[i];
                break;
            }
        }
    }


    /// <summary>
    /// 得到子节点的名称 最多3个
    /// </summary>
    /// <returns></returns>
    public List<NODES> GetChildNodes()
    {
        // Walks childrenCode in order, adding matches from data.nodes first and startNode after
        // them, and stops at three; a code listed twice adds its node twice. Example: children
        // a-b-c-d, all in nodes, returns a, b, c.
        List<NODES> retNodes = new List<NODES>();
        for (int i = 0; i < childrenCode.Count; i++)
        {
            for (int j = 0; j < mCinemaInteraData.data.nodes.Count; j++)
            {
                if (mCinemaInteraData.data.nodes[j].code.Equals(childrenCode[i]) && retNodes.Count < 3)
                {
                    // A default node with defaultVisible null or "0" is left out. Example:
                    // children a-b with b the hidden default returns only a, and ShowCommonRoot's
                    // one-child path then replaces a with b.
                    if (!defaultisVisible && childrenCode[i] == defaultItem)
                    {
                        continue;
                    }
                    retNodes.Add(mCinemaInteraData.data.nodes[j]);
                }
            }
        }
        
        for (int i = 0; i < childrenCode.Count; i++)
        {
            if (mCinemaInteraData.data.startNode.code.Equals(childrenCode[i]) && retNodes.Count < 3)
            {
                if (!defaultisVisible && childrenCode[i] == defaultItem)
                {
                    continue;
                }
                retNodes.Add(mCinemaInteraData.data.startNode);
            }
        }
        return retNodes;
    }

  
    /// <summary>
    /// 设置下一个节点数
    /// </summary>
    /// <param name="nd"></param>
    public void SetNextMovie(NODES nd)
    {
        // SelectedAfter hides this object before PlayNextMovie consumes nextPlayNode; for a
        // non-null nd, PlayNextMovie takes its play branch.
        nextPlayNode = nd;
        SelectedAfter();
        PlayNextMovie(null);
    }

    /// <summary>
    /// 当点击item的时候
    /// </summary>
    /// <param name="nd"></param>
    public void ClickItem(NODES nd)
    {
        //互动选择项统计
        PagePerStruct mPageParStruct;
        // cCode and cName still describe the node being left, because UpdateCodeAndChildren runs
        // only later in EndPlayHandle, so they are logged as the parent.
        mPageParStruct = new PagePerStruct();
        Debug.LogError("cCode = "+ cCode);
        mPageParStruct.vedioSid = cCode;  //父影片ID
        mPageParStruct.vedioName = cName;  //父影片名称 
        mPageParStruct.topicPageId = nd.code;  //项目ID
        mPageParStruct.topicName = nd.title; //项目名称
        mPageParStruct.currentPageId = "play"; //当前挂件id
        
        SynSingleton<ActivityLogMgr>.Instance.InteractSelectLog(mPageParStruct);
        SetNextMovie(nd);
    }
    /// <summary>
    /// 点击之后
    /// </summary>
    private void SelectedAfter()
    {
        SynSingleton<MovieMgr>.Instance.IsSelectInteract = true;
        // Deactivating triggers OnDisable, which removes the object from RecticleManager; the
        // calling method still runs to its end.
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// 播放下一影片
    /// </summary>
    /// <param name="msg"></param>
    public void PlayNextMovie(object msg)
    {
        // Also the observer for notification 56 (see Awake); msg is not read.
        VideoDetail playVideoDetail = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail;
        NODES currentNode;
        if (nextPlayNode != null)
        {
            playVideoDetail.Medias.Clear();
            currentNode = nextPlayNode;
            FillMedias(nextPlayNode, ref playVideoDetail);

            Singleton_Des<CinemaPlayer>.Instance.PauseMovie();
            
            SynSingleton<MovieMgr>.Instance.PlayInteRactMovie(playVideoDetail);
            SynSingleton<MovieMgr>.Instance.Interact_StartBufferTimeSwitch = DateTime.Now;   //开始缓冲时间
            Debug.LogError("MovieMgr.Instance.Interact_StartBufferTimeSwitch0 =" + SynSingleton<MovieMgr>.Instance.Interact_StartBufferTimeSwitch);
        }
        else
        {
            //播放默认点击事件
            if (GetChildNodes() != null && GetChildNodes().Count > 1)
            {
                // Two or more visible children mean a choice is still open, so nothing plays and
                // the buttons stay.
                return;
            }
            currentNode = mCinemaInteraData.data.startNode;
            // With nothing pending and at most one child, notification 77 is posted and the back
            // button hidden; parentCode is left as it is.
            NotificationCenter.GetInstance().PostNotification(77, null);
            BtnLastPlay.SetActive(false);
            return;
        }
        EndPlayHandle(currentNode);
    }

    NODES nextPlayNode;

    /// <summary>
    /// 完成处理
    /// </summary>
    /// <param name="currentNode"></param>
    void EndPlayHandle(NODES currentNode)
    {
        // Must run while nextPlayNode is still set: UpdateCodeAndChildren checks it through
        // IsMyChild to decide whether to push the old code onto parentCode, so clearing it has to
        // come afterwards.
        UpdateCodeAndChildren(currentNode);
        SynSingleton<MovieMgr>.Instance.IsSelectInteract = false;
        // tipTime must be numeric or Int64.Parse throws; "305" stores 30 because the division
        // truncates. Without tipTime the fixed value below is stored.
        if (currentNode.tipTime != null)
        {
            //按10秒钟计算
            SynSingleton<MovieMgr>.Instance.mActiveTime = Int64.Parse(currentNode.tipTime) / 10;
        }
        else
        {
            SynSingleton<MovieMgr>.Instance.mActiveTime = 1000000000;
        }
        nextPlayNode = null;
        HotRoot.SetActive(false);
        CommonRoot.SetActive(false);
        TitleTip.gameObject.SetActive(false);
        BtnLastPlay.SetActive(false);

    }
    public void ReStartPlay(object msg)
    {
        // Observer for notification 57. Refills the media from startNode but starts no playback
        // itself; nextPlayNode is cleared first so nothing is pushed, and parentCode is emptied so
        // back navigation has nothing left.
        VideoDetail playVideoDetail = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail;
        FillMedias(mCinemaInteraData.data.startNode, ref playVideoDetail);
        nextPlayNode = null;
        parentCode.Clear();
       
        EndPlayHandle(mCinemaInteraData.data.startNode);
        
    }

    public int sort(NODES first, NODES second)
    {
        return 0;
    }

    /// <summary>
    /// 根据node重新填充视频的清晰度链接等等
    /// </summary>
    /// <param name="nextPlayNode"></param>
    /// <param name="videoDetail"></param>
    void FillMedias(NODES nextPlayNode, ref VideoDetail videoDetail)
    {
        // Rebuilds Medias in mediaDtos order; renderType and resolution must be non-null for
        // ToUpper.
        videoDetail.Medias.Clear();
        for (int i = 0; i < nextPlayNode.mediaDtos.Count; i++)
        {
            VideoDetail.Media media = new VideoDetail.Media();
            media.Format = nextPlayNode.mediaDtos[i].renderType.ToUpper();
            media.BitRate = nextPlayNode.mediaDtos[i].resolution.ToUpper();
            media.Url = nextPlayNode.mediaDtos[i].playUrl;
            videoDetail.Medias.Add(media);
            // Url takes the playUrl of the last dto whose source is "vr" or "moguv"; if none
            // matches, Url keeps its previous value.
            if (nextPlayNode.mediaDtos[i].source == "vr" || (nextPlayNode.mediaDtos[i].source == "moguv"))
            {
                videoDetail.Url = nextPlayNode.mediaDtos[i].playUrl;
            }
            Debug.Log("videoDetail.Url = " + videoDetail.Url);
        }
        // Selects the last media added: three dtos give index 2, and no dtos give -1.
        videoDetail.playMediaIndex = videoDetail.Medias.Count - 1;
    }

    /// <summary>
    /// 初始化items
    /// </summary>
    /// <param name="intedata"></param>
    public void InitItemData(NODES intedata, GameObject parent,GameObject item)
    {
        GameObject mItem = Instantiate(item);
        // SetParent keeps the world position by default, so the local transform is reset next to
        // place the copy at the parent's origin.
        mItem.transform.SetParent(parent.transform);
        mItem.transform.localPosition = Vector3.zero;
        mItem.transform.localScale = Vector3.one;
        mItem.transform.localRotation = Quaternion.identity;
        mItem.SetActive(true);
        mItem.GetComponent<CinemaInteractItem>().InitData(intedata, this,InractMode);
        listItem.Add(mItem);

    }

    void OnEnable()
    {
        string code = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Id;
        long bucketId = 123;

        // With cached data, the state set up by Awake or an earlier fetch is shown as it is;
        // otherwise the start node becomes current only when the fetch callback runs.
        if (Singleton<guiRootManager>.Instance.mCinemaInteraData != null)
        {
            Debug.Log("jinlai");
            ShowCommonRoot();
        }
        else
        {
            Mivetix.Seldador.SmurfsHttpInterface.Instance.GetInteractSceneData(bucketId, code, (LitJson.JsonData js) =>
            {
                string sss = js.ToJson();

                // The entry for this code replaces any stored by an earlier enable of the
                // same object.
                mHashtable[code] = sss;

                mCinemaInteraData = JsonMapper.ToObject<CinemaInteractData>(sss);

                UpdateCodeAndChildren(mCinemaInteraData.data.startNode);

                InractMode = mCinemaInteraData.data.interactMode;
                Debug.Log("InractMode1 = " + InractMode);
                ShowCommonRoot();
            });
        }
        SynSingleton<RecticleManager>.Instance.AddGameObject(gameObject);
    }

    private bool IsMyChild()
    {
        bool flage = false;
        if (nextPlayNode != null)
        {
            for (int i = 0; i < childrenCode.Count; i++)
            {
                if (childrenCode[i].Equals(nextPlayNode.code))
                {
                    flage = true;
                }
            }
        }
        return flage;
    }

    /// <summary>
    /// 更新code和数据
    /// </summary>
    /// <param name="node"></param>
    public void UpdateCodeAndChildren(NODES node)
    {
        // Pushes the outgoing code only when moving forward to one of the current children,
        // reading cCode before it is overwritten below. ClickLastPlay sets isClicklast so a parent
        // being returned to is not pushed again; the flag is reset here for the next move.
        if (nextPlayNode != null && IsMyChild() && !isClicklast)
        {
            string parentCodestr = cCode;
            Debug.Log("parentCodestr-1 = " + parentCodestr);
            parentCode.Add(parentCodestr);
        }
        isClicklast = false;
        Debug.Log("parentCode = " + cCode);
        cTip = node.tip;
        cCode = node.code;
        cName = node.title;
        childrenCode.Clear();//清空子节点的code
        if (node.childrenCode != null && !string.IsNullOrEmpty(node.childrenCode))
        {
            // Example: "n2-n3" gives n2 and n3; "a--b" also adds an empty code.
            string[] childrenCodestr = node.childrenCode.Split('-');
            for (int i = 0; i < childrenCodestr.Length; i++)
            {

                childrenCode.Add(childrenCodestr[i]);
            }
        }
        defaultItem = node.defaultItem;
        defaultisVisible = true;
        // Only a missing value or "0" hides the default; any other string shows it.
        if (node.defaultVisible == null || node.defaultVisible == "0")
        {
            defaultisVisible = false;
        }
        if (node.tipTime != null)
        {
            // int.Parse throws on a non-numeric tipTime; without one, duration keeps its previous
            // value.
            duration = int.Parse(node.tipTime);
        }

       
    }

    /// <summary>
    /// 点击上一级主页按钮
    /// </summary>
    public void ClickLastPlay()
    {
        // The back button is shown only while parentCode is non-empty; on an empty stack this
        // indexing throws.
        string parentCodeStr = parentCode[parentCode.Count - 1];
        parentCode.RemoveAt(parentCode.Count - 1);

        isClicklast = true;
        NODES node = GetNodeByCode(parentCodeStr);
        PlaySetting mPlaySetting = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
        // An unknown code yields no node, and nothing is resumed or played.
        if (node == null)
        {
            isClicklast = false;
            return;
        }
        if (node.tipTime != null)
        {
            //按10秒钟计算
            SynSingleton<MovieMgr>.Instance.mActiveTime = Int64.Parse(node.tipTime) /10;
        }
        // Resumes at ten times the stored value: tipTime "305" gives 30 and then 300. Without
        // tipTime, the previous mActiveTime is used.
        mPlaySetting.CurrentProgress = SynSingleton<MovieMgr>.Instance.mActiveTime * 10;
        mPlaySetting.HistoryFlag = true;

        if (node != null)
        {
            SetNextMovie(node);
        }
    }

    /// <summary>
    /// Returns the first match in data.nodes, but startNode wins when it has the same code; null
    /// when nothing matches.
    /// </summary>
    NODES GetNodeByCode(string code)
    {
        NODES retNode = null;
        for (int i = 0; i < mCinemaInteraData.data.nodes.Count; i++)
        {
            if (mCinemaInteraData.data.nodes[i].code == code)
            {
                retNode = mCinemaInteraData.data.nodes[i];
                break;
            }
        }
        if (mCinemaInteraData.data.startNode.code == code)
        {
            retNode = mCinemaInteraData.data.startNode;
        }
        return retNode;
    }

    bool isClicklast = false;
    void OnDisable()
    {
        SynSingleton<RecticleManager>.Instance.DeleteGameObject(gameObject);
    }

    void Awake()
    {
        // Removed in OnDestroy rather than OnDisable, so both stay registered while the object is
        // inactive.
        NotificationCenter.GetInstance().AddObsever(56, PlayNextMovie);
        NotificationCenter.GetInstance().AddObsever(57, ReStartPlay);

        if (Singleton<guiRootManager>.Instance.mCinemaInteraData != null)
        {
            mCinemaInteraData = Singleton<guiRootManager>.Instance.mCinemaInteraData;

            // A saved mDramInfo resumes at its currentNode; that code must exist, since a null
            // node makes UpdateCodeAndChildren throw.
            if (SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo != null)
            {

                NODES mNode = GetNodeByCode(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.currentNode);
                UpdateCodeAndChildren(mNode);
            }
            else
            {
                UpdateCodeAndChildren(mCinemaInteraData.data.startNode);
            }

            InractMode = mCinemaInteraData.data.interactMode;
            Debug.Log("InractMode0 = " + InractMode);

        }
    }

    void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(56, PlayNextMovie);
        NotificationCenter.GetInstance().RemoveObsever(57, ReStartPlay);
    }
}
