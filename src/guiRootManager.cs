/*
 * Sets up interactive-drama data for the cinema UI. On Start it resets MovieMgr's interact flags
 * and, for an interactive video, loads its scene data. The data comes from the saved drama info
 * when present, otherwise from an HTTP request. The JSON is parsed into CinemaInteractData, and
 * the chosen node's tip time sets MovieMgr's active time. Each video code is recorded, so its data
 * is set up only once.
 */
using UnityEngine;

using System.Collections;


using LitJson;
using Mivetix.Seldador;


public class guiRootManager : Singleton<guiRootManager>
{
    public GameObject InteractionGame;
    public CinemaInteractData mCinemaInteraData;

    Hashtable mHt = new Hashtable();
    Hashtable mHashtable = new Hashtable();
    void Awake()
    {
        // SetWindowVisiable looks windows up by name in this table, and this is the only entry
        // added.
        mHt.Add("InteractWindow", InteractionGame);

    }
    // Use this for initialization
    void Start()
    {

        SynSingleton<MovieMgr>.Instance.IsSelectInteract = false;
        SynSingleton<MovieMgr>.Instance.mActiveTime = 500;
        if (SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.IsInteractShow)
            Singleton<guiRootManager>.Instance.GetInteractShowData();


    }
    void OnDestroy()
    {
        Destroy(gameObject);
    }
    public void SetWindowVisiable(string name, bool IsVisiable)
    {
        // Changes apply only on every ninth frame and only when the state differs, so calls on
        // other frames do nothing.
        if (Time.frameCount % 9 == 0 && mHt.ContainsKey(name) && ((GameObject)mHt[name]).activeSelf != IsVisiable)
        {
            Debug.Log("IsVisiable = " + IsVisiable);
            ((GameObject)mHt[name]).SetActive(IsVisiable);
        }


    }

    public void GetInteractShowData()
    {
        string code = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Id;
        long orderId = 123;
        if (mHashtable.ContainsKey(code))
            return;
        if (SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo != null)
        {
            Debug.Log("MovieMgr.Instance.CurrentPlaySetting.mDramInfo.info=" + SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.info);
            // When resuming from saved drama info, the current node becomes the active code. The
            // node track minus its last entry becomes the parent chain. RemoveAt also shortens
            // mDramInfo's own list, because it is the same list object.
            mCinemaInteraData = JsonMapper.ToObject<CinemaInteractData>(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.info);
            CinemaInteractManager.cCode = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.currentNode;
            CinemaInteractManager.parentCode = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.nodeTrack;
            CinemaInteractManager.parentCode.RemoveAt(CinemaInteractManager.parentCode.Count - 1);
            NODES mNodes = GetNodeByCode(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.currentNode);
            InitDramaData(code, SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.mDramInfo.info, mNodes);
            return;
        }
        SmurfsHttpInterface.Instance.GetInteractSceneData(orderId, code, (js) =>
        {
            string getstr = js.ToJson();
            mCinemaInteraData = JsonMapper.ToObject<CinemaInteractData>(getstr);
            InitDramaData(code, getstr, mCinemaInteraData.data.startNode);
        });

    }

    void InitDramaData(string code,string text,NODES node)
    {
        // After this, later calls for the code return early. Hashtable.Add throws if the code is
        // already present.
        mHashtable.Add(code, text);

        SynSingleton<MovieMgr>.Instance.IsSelectInteract = false;




        if (node.tipTime != null)
            SynSingleton<MovieMgr>.Instance.mActiveTime = long.Parse(node.tipTime) / 10;
        Debug.LogError("MovieMgr.Instance.mActiveTime = " + SynSingleton<MovieMgr>.Instance.mActiveTime);
        SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Length = mCinemaInteraData.data.duration.ToString();
    }

    public NODES GetNodeByCode(string code)
    {
        NODES mNodes = null;
        for (int i = 0; i < mCinemaInteraData.data.nodes.Count; i++)
        {
            if (mCinemaInteraData.data.nodes[i].code == code)
            {
                mNodes = mCinemaInteraData.data.nodes[i];
                break;
            }
                
        }

        // The start node is checked after the list, so it wins when its code also appears there.
        // No match returns null.
        if (mCinemaInteraData.data.startNode.code == code)
            mNodes = mCinemaInteraData.data.startNode;

        return mNodes;
    }
}
