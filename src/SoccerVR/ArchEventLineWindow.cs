/*
 * Draws one team's match events as icons along an arc-shaped timeline and enlarges the icons
 * nearest the viewer's gaze. Init subscribes the referee and score handlers to the host or visitor
 * dispatcher of the shared event handler. It then replays the events already stored in that
 * handler's EventList, so a window created late still shows earlier events. Each handler clones a
 * named prefab from the point pool, fills its text children and passes it to UpdateEventLine,
 * which turns match time into an arc position and records it in ArchPointsMapping. OnHover and
 * Update read that mapping to zoom icons under gaze and ease them back to rest when the gaze
 * leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace SoccerVR
{
/// <summary>
/// Init fetches the calculator with GetComponent, so this attribute makes sure one exists on the
/// same object.
/// </summary>
[RequireComponent(typeof(ArchSliderCalculator))]
public class ArchEventLineWindow : MonoBehaviour
{
    /// <summary>
    /// Chooses which dispatcher of the event handler this window listens to; each created icon is
    /// also stamped with it.
    /// </summary>
    public enum ArchLineTypeEnum
    {
        Host,
        Vistor
    }

    /// <summary>
    /// Initial timeline length: the arc spans 0 to 90 minutes until a late review event or the live
    /// clock pushes TotalDuation past it.
    /// </summary>
    private TimeSpan defaultMatchDuration = TimeSpan.FromMinutes(90);

    public ArchSliderController RootController;
    public ArchLineTypeEnum ArchLineType;
    /// <summary>
    /// Target number of hover zoom recalculations per second. Init reads it once into frameTime, so
    /// 15 gives about 0.067 s between updates, and later edits have no effect until Init runs
    /// again.
    /// </summary>
    [Range(10, 60)] public float UpdateFrame = 15;
    private float frameTime;
    /// <summary>
    /// Seconds gathered since the last hover recalculation; OnHover resets it to zero after each
    /// update.
    /// </summary>
    private float timeOfFrames = 0;

    public ArchSliderCalculator ArchSliderCalc;
    /// <summary>
    /// Links every created icon to the data component that holds its resting arc position and zoom.
    /// OnHover looks up each Anchor child here, so every child of UpdateAnchor has to come through
    /// UpdateEventLine, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<GameObject, ArchEventPointData> ArchPointsMapping = new Dictionary<GameObject, ArchEventPointData>();
    public ArchEventPointPool ArchEventPointLoader;
    public ArchLineEventHandler EventModule;

    /// <summary>
    /// Penalty values listed here are logged, but ShowPenalty returns before creating an icon for
    /// them.
    /// </summary>
    List<string> eventFliter = new List<string>()
    {
         "FreeKick"
    };

    /// <summary>
    /// Parent of every event icon; Init finds the child named "Anchor" when none is assigned.
    /// </summary>
    public GameObject UpdateAnchor;

    #region 视线交互变量

    private GameObject CurrentSelect;
    /// <summary>
    /// Set on every OnHover call and cleared by OnPointerExit; while it is true, Update leaves
    /// icons to the hover logic.
    /// </summary>
    public bool OnGazeHoverWindow = false;
    /// <summary>
    /// Becomes true once Update has settled every icon back to rest after the gaze left, which
    /// stops the easing loop.
    /// </summary>
    private bool isIdle;

    #endregion

    /// <summary>
    /// The side is set first because the single-argument Init picks the dispatcher from
    /// ArchLineType.
    /// </summary>
    public void Init(ArchLineEventHandler handler, ArchLineTypeEnum type)
    {
        ArchLineType = type;
        Init(handler);
    }

    /// <summary>
    /// Order matters here: the calculator is initialised before SyncEventPointData, so replayed
    /// events are positioned on a timeline that already exists.
    /// </summary>
    public void Init(ArchLineEventHandler handler)
    {
        if (!ArchEventPointLoader) ArchEventPointLoader = RootController.gameObject.GetComponent<ArchEventPointPool>();
        if (!UpdateAnchor) UpdateAnchor = transform.FindChild("Anchor").gameObject;

        EventModule = handler;
        if (ArchLineType == ArchLineTypeEnum.Host)
        {
            // A host window only hears events that the handler routed to the host dispatcher; the
            // visitor branch mirrors this for the other dispatcher.
            EventModule.HostEventDispatcher.AddListener(EventModule.RefreePath, OnUpdateRefreeData);
            EventModule.HostEventDispatcher.AddListener(EventModule.ScorePath, OnUpdateGameScore);
        }
        else if (ArchLineType == ArchLineTypeEnum.Vistor)
        {
            EventModule.VistorEventDispatcher.AddListener(EventModule.RefreePath, OnUpdateRefreeData);
            EventModule.VistorEventDispatcher.AddListener(EventModule.ScorePath, OnUpdateGameScore);
        }
        ArchSliderCalc = GetComponent<ArchSliderCalculator>();
        ArchSliderCalc.OnInit(defaultMatchDuration, 0);
        ArchSliderCalc.TotalDuation = defaultMatchDuration;
        // frameTime is the reciprocal of UpdateFrame; for example, 15 gives 1/15 s.
        frameTime = (1 / UpdateFrame);
        
        SyncEventPointData();
    }

    /// <summary>
    /// Replays stored events, keeping only those whose team matches this window's side by the same
    /// CheckHost rule the handler uses when dispatching. Each event goes to the referee or score
    /// handler according to its recorded data path.
    /// </summary>
    private void SyncEventPointData()
    {
        foreach (KeyValuePair<PushInfo,string> eventStruct in EventModule.EventList)
        {
            if (EventModule.CheckHost(eventStruct.Key.Team) && ArchLineType == ArchLineTypeEnum.Host)
            {
                if (eventStruct.Value == EventModule.RefreePath)
                {
                    OnUpdateRefreeData(eventStruct.Key);
                }
                else if (eventStruct.Value == EventModule.ScorePath)
                {
                    OnUpdateGameScore(eventStruct.Key);
                }
            }
            else if (!EventModule.CheckHost(eventStruct.Key.Team) && ArchLineType == ArchLineTypeEnum.Vistor)
            {
                if (eventStruct.Value == EventModule.RefreePath)
                {
                    OnUpdateRefreeData(eventStruct.Key);
                }
                else if (eventStruct.Value == EventModule.ScorePath)
                {
                    OnUpdateGameScore(eventStruct.Key);
                }
            }
        }
    }
    /// <summary>
    /// Removes the same side and path pairs that Init registered, so the dispatchers stop calling
    /// into a destroyed window; it does nothing when EventModule tests false, as before Init.
    /// </summary>
    private void OnDestroy()
    {
        if (EventModule)
        {
            if (ArchLineType == ArchLineTypeEnum.Host)
            {
                EventModule.HostEventDispatcher.RemoveListner(EventModule.RefreePath, OnUpdateRefreeData);
                EventModule.HostEventDispatcher.RemoveListner(EventModule.ScorePath, OnUpdateGameScore);
            }
            else if (ArchLineType == ArchLineTypeEnum.Vistor)
            {
                EventModule.VistorEventDispatcher.RemoveListner(EventModule.RefreePath, OnUpdateRefreeData);
                EventModule.VistorEventDispatcher.RemoveListner(EventModule.ScorePath, OnUpdateGameScore);
            }
        }

    }

    /// <summary>
    /// Only the first matching action key is handled, checked in the order Penalty, CardGiven,
    /// PlayerExchange, so a message carrying several keys yields a single icon.
    /// </summary>
    private void OnUpdateRefreeData(PushInfo Message)
    {
        if (Message != null)
        {
            var realInfo = Message as RefereeInfo;
            if (realInfo.Action != null)
            {
                if (realInfo.Action.Keys.Contains("Penalty"))
                {
                    ShowPenalty(realInfo);
                }
                else if (realInfo.Action.Keys.Contains("CardGiven"))
                {
                    ShowCardGiven(realInfo);
                }
                else if (realInfo.Action.Keys.Contains("PlayerExchange"))
                {
                    PlayerExchange(realInfo);
                }
            }
        }
    }

    private void ShowPenalty(RefereeInfo info)
    {
        Debug.LogFormat("Receive Penalty Event {0}, data: {1}",info.Team,info.Action.ToString());

        // The filter compares the Penalty value itself; with the current list, a "FreeKick"
        // penalty produces no icon.
        if (eventFliter.Contains(info.Action["Penalty"].ToString()))
        {
            return;
        }

        // The prefab is chosen by name: a Penalty value "X" loads "XEventPoint" from the pool, so
        // every value that can arrive needs a template of that name.
        GameObject icon = ArchEventPointLoader.AddEventPoint(UpdateAnchor.transform, info.Action["Penalty"].ToString() + "EventPoint");
        SetupNormalPenalty(icon, info);
    }

    private void ShowCardGiven(RefereeInfo info)
    {

        Debug.LogFormat("Receive CardGiven Event {0}, data: {1}", info.Team, info.Action.ToString());
        // The card prefab name is the CardGiven value plus "CardEventPoint", and cards reuse the
        // penalty text setup.
        GameObject icon = ArchEventPointLoader.AddEventPoint(UpdateAnchor.transform, info.Action["CardGiven"].ToString() + "CardEventPoint");
        SetupNormalPenalty(icon, info);
    }

    /// <summary>
    /// Fills the "PlayerName" and "Time" texts found at any depth under the icon, then places the
    /// icon on the arc.
    /// </summary>
    private void SetupNormalPenalty(GameObject icon, RefereeInfo info)
    {
        Transform name_trans = TransformExtensions.FindChildRecursively(icon.transform, "PlayerName");
        Text name = name_trans.GetComponent<Text>();
        name.text = info.Player;
        Transform time_trans = TransformExtensions.FindChildRecursively(icon.transform, "Time");
        Text time = time_trans.GetComponent<Text>();
        time.text = info.MatchTime;
        UpdateEventLine(icon, info);
    }

    private void PlayerExchange(RefereeInfo info)
    {
        // Exchange texts are searched only among the direct children of the icon's first child,
        // unlike the recursive search used for the other icons. The first name is the reporting
        // player and the second is the PlayerExchange value.
        GameObject go = ArchEventPointLoader.AddEventPoint(UpdateAnchor.transform, "ExchangeEventPoint");
        //Setup Child

        Transform objTrans = go.transform.GetChild(0);

        Transform name1_trans = objTrans.FindChild("PlayerName1");
        Transform name2_trans = objTrans.FindChild("PlayerName2");

        Text name1_UI = name1_trans.GetComponent<Text>();
        Text name2_UI = name2_trans.GetComponent<Text>();

        name1_UI.text = info.Player;
        name2_UI.text = info.Action["PlayerExchange"].ToString();

        Transform time_trans = objTrans.FindChild("Time");
        Text time = time_trans.GetComponent<Text>();

        time.text = info.MatchTime;

        UpdateEventLine(go, info);
    }

    private void OnUpdateGameScore(PushInfo Message)
    {
        if (Message != null)
        {
            var realInfo = Message as ScoreInfo;
            // Score events without a Score array are ignored.
            if (realInfo.Score != null)
            {
                ShowGameScore(realInfo);
            }
        }
    }

    private void ShowGameScore(ScoreInfo info)
    {
        GameObject go = ArchEventPointLoader.AddEventPoint(UpdateAnchor.transform, "ScoreEventPoint");

        Transform name_trans = TransformExtensions.FindChildRecursively(go.transform, "PlayerName");
        Text name = name_trans.GetComponent<Text>();
        name.text = info.Player;

        Transform time_trans = TransformExtensions.FindChildRecursively(go.transform, "Time");
        Text time = time_trans.GetComponent<Text>();
        time.text = info.MatchTime;

        Transform sH_trans = TransformExtensions.FindChildRecursively(go.transform, "ScoreHost");
        Text sH = sH_trans.GetComponent<Text>();
        // Score[0] always feeds the host text and Score[1] the visitor text, whichever side this
        // window shows.
        sH.text = info.Score[0].ToString();

        Transform sV_trans = TransformExtensions.FindChildRecursively(go.transform, "ScoreVistor");
        Text sV = sV_trans.GetComponent<Text>();
        sV.text = info.Score[1].ToString();

        UpdateEventLine(go, info);
    }
    private void OnUpdateGameState(string dataPath)
    {

    }

    private void HandleSecondHalf()
    {

    }

    /// <summary>
    /// 计算新Event点相对于Timer的位置并添加
    /// </summary>
    /// <param name="pointObj">创建的事件Prefab</param>
    private void UpdateEventLine(GameObject pointObj, PushInfo info)
    {
        // Appends a running number taken before the icon is added; for example, the third icon
        // becomes "ScoreEventPoint(Clone) 3".
        pointObj.name += " " + (ArchPointsMapping.Count + 1);
        ArchSliderEventPoint eventPoint = pointObj.GetComponent<ArchSliderEventPoint>();
        eventPoint.type = ArchLineType;

        // Falls back to zero, so events outside Living and Review, or review events without a
        // MatchTime, sit at the start of the arc.
        TimeSpan smT = TimeSpan.Zero;

        if (EventModule.LiveingStates == LivingStatus.Living)
        {
            // In live mode the event's own MatchTime is ignored, and the position comes from the
            // current time minus the match start, both in milliseconds.
            smT = TimeSpan.FromMilliseconds(TimerExecutor.TimeProducer()) - EventModule.MatchStartTime;
        }
        else if (EventModule.LiveingStates == LivingStatus.Review && !string.IsNullOrEmpty(info.MatchTime))
        {
            //在回看状态下MatchTime为字符范式00:00;
            int index = info.MatchTime.IndexOf(":");
            // For "67:30", index is 2, min is 67 and sec is 30, giving 67.5 minutes.
            int min = int.Parse(info.MatchTime.Substring(0, index));
            int sec = int.Parse(info.MatchTime.Substring(index + 1, info.MatchTime.Length - index - 1));
            smT = TimeSpan.FromMinutes(min) + TimeSpan.FromSeconds(sec);
            // A review event later than the current length stretches the timeline to that time
            // plus one minute; for example, 95:00 sets 96 minutes.
            if (smT > ArchSliderCalc.TotalDuation)
                ArchSliderCalc.TotalDuation = smT + TimeSpan.FromMinutes(1);
        }
        // The data component is recorded first, so the mapping and the transform share the same
        // resting point that Update later eases back to.
        ArchPointsMapping[pointObj] = AddArchEventPoint(smT, pointObj);
        pointObj.transform.localPosition = ArchPointsMapping[pointObj].ArchPosition;
        ArchSliderCalc.SetAlignCircleTangent(pointObj.transform, 0);
        // init runs last, after the type, position and tangent alignment are set.
        eventPoint.init(this);
        Debug.LogFormat("New GameObject : {0}, located at {1} ", pointObj.name, pointObj.transform.localPosition);
    }

    /// <summary>
    /// Attaches a new data component to the icon and stores the calculator's arc position for the
    /// given time; each call adds another component.
    /// </summary>
    private ArchEventPointData AddArchEventPoint(TimeSpan Time, GameObject eventPointObj)
    {
        //Set event data
        ArchEventPointData pd = eventPointObj.AddComponent<ArchEventPointData>();
        pd.ArchPosition = ArchSliderCalc.GetPositionFromCurrentTime(Time);

        return pd;
    }

    #region 处理视线交互UI逻辑
    /// <summary>
    /// 根据当前视线的点放大最接近的UI并把UI再理
    /// </summary>
    /// <param name="HadSelected">判定新点时使用该参数重算坐标</param>
    public void OnHover(PointerEventData eventData, Vector3 HadSelected = default(Vector3))
    {

        var distance = eventData.pointerCurrentRaycast;
        // The gaze point is the main camera position pushed forward by the raycast hit distance.
        var test = Camera.main.transform.position + Camera.main.transform.forward * distance.distance;

        //在固定帧下更新视野下的位置
        timeOfFrames += Time.smoothDeltaTime;
        // Recalculation is throttled to frameTime; between updates only the gathered time grows.
        if (timeOfFrames >= frameTime)
        {
            for (int i = 0; i < UpdateAnchor.transform.childCount; i++)
            {
                GameObject go = UpdateAnchor.transform.GetChild(i).gameObject;
                ArchEventPointData pd = ArchPointsMapping[go];

                // A non-zero HadSelected replaces the gaze point, and an explicit Vector3.zero
                // counts as no override.
                if (HadSelected != default(Vector3))
                {
                    ArchSliderCalc.OnCalculatePointZoom(HadSelected, pd);
                }
                else
                {
                    ArchSliderCalc.OnCalculatePointZoom(test, pd);
                }
                // dt guards the division when deltaTime is 0.
                var dt = Time.deltaTime == 0 ? 0.01f : Time.deltaTime;
                // The lerp step is scaled by timeOfFrames/dt, roughly the number of frames since
                // the last update, so throttled steps catch up: for example, 0.07/0.016 gives
                // about 4.4 times the usual step.
                go.transform.localScale = Vector3.Lerp(go.transform.localScale, Vector3.one * pd.ZoomRatio, Time.smoothDeltaTime * 5 * (timeOfFrames / dt));

                if (eventData.pointerCurrentRaycast.gameObject)
                {
                    // The icon under the raycast is remembered and moved last among its siblings,
                    // which draws it on top in UI order.
                    if (UpdateAnchor.transform.GetChild(i).gameObject == eventData.pointerCurrentRaycast.gameObject)
                    {
                        CurrentSelect = UpdateAnchor.transform.GetChild(i).gameObject;
                        CurrentSelect.transform.SetAsLastSibling();
                    }
                }
            }
            timeOfFrames = 0;
        }

        OnGazeHoverWindow = true;
    }

    /// <summary>
    /// Clearing isIdle makes Update ease the icons back to rest on the following frames.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        OnGazeHoverWindow = false;
        isIdle = false;
        CurrentSelect = null;
    }


    private void Update()
    {
        // After the gaze leaves, every icon is eased toward its arc position and unit scale each
        // frame. The check allows a squared position error of 0.05 and a squared scale error of
        // 0.02.
        if (!OnGazeHoverWindow && !isIdle)
        {
            isIdle = true;
            foreach (KeyValuePair<GameObject, ArchEventPointData> go in ArchPointsMapping)
            {
                go.Key.transform.localPosition = Vector3.Lerp(go.Key.transform.localPosition, go.Value.ArchPosition, Time.smoothDeltaTime * 5);
                go.Key.transform.localScale = Vector3.Lerp(go.Key.transform.localScale, Vector3.one, Time.smoothDeltaTime * 5);

                isIdle = isIdle && ((go.Key.transform.localPosition - go.Value.ArchPosition).sqrMagnitude < .05f)
                    && ((go.Key.transform.localScale - Vector3.one).sqrMagnitude < .02f);

                // Icons snap exactly only while every icon so far has settled; once one has not,
                // isIdle is false and the remaining icons keep easing.
                if (isIdle)
                {
                    go.Key.transform.localPosition = go.Value.ArchPosition;
                    go.Key.transform.localScale = Vector3.one;
                }
            }
        }

        // During a live match the timeline is extended every frame as real time passes.
        if (EventModule && EventModule.LiveingStates == LivingStatus.Living)
            FixTotalDurationByTimeExecutor();
    }
    #endregion

    /// <summary>
    /// Once elapsed live time passes 90 minutes, TotalDuation is kept 100 ms ahead of it; for
    /// example, 92 minutes elapsed sets 92 min 0.1 s.
    /// </summary>
    private void FixTotalDurationByTimeExecutor()
    {
        //没有考虑到时间暂停
        if (TimerExecutor.TimeProducer() - EventModule.MatchStartTime.TotalMilliseconds > defaultMatchDuration.TotalMilliseconds)
        {
            TimeSpan match = TimeSpan.FromMilliseconds(TimerExecutor.TimeProducer() - EventModule.MatchStartTime.TotalMilliseconds);
            if (match > ArchSliderCalc.TotalDuation)
            {
                ArchSliderCalc.TotalDuation = match + TimeSpan.FromMilliseconds(100);
            }

        }
    }
}
}
