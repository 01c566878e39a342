/*
 * Switches between a cache page and a local page with two toggles, storing the choice in
 * LocalDataCache.GetInstance.cacheButtonSelect so the same tab comes back when the view starts
 * again. Every toggle change runs ResetGroup, which aligns both toggles and the label styles with
 * that flag and enters or exits the LocalMediaPage component. Lifecycle calls post
 * ACTIVE_LOCALMEDIA_TOOGLE as true on enter and resume and false on exit and pause. Left or right
 * slides are reposted as page slider notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RallaLia.UI;
using CustomEvent;

public class LocalMediaManager : UITransitionView, ISlideHandler
{

    public Toggle Cache;
    public Toggle Local;
    public GameObject CacheMediaPage;
    public GameObject LocalMediaPage;

    private LocalMediaPage MediaPage;

    public Text LocalText;
    public Text CacheText;

    public override void Start()
    {
        MediaPage = LocalMediaPage.GetComponent<LocalMediaPage>();
        Cache.onValueChanged.AddListener(OnCacheButtonValueChange);
        Local.onValueChanged.AddListener(OnLocalButtonValueChange);
        ResetGroup();
    }

    private void ResetGroup()
    {
        // Pages are set from the stored flag only when neither is active, as on first start;
        // otherwise the handlers have already set them.
        if (!CacheMediaPage.activeSelf && !LocalMediaPage.activeSelf)
        {
            CacheMediaPage.SetActive(LocalDataCache.GetInstance.cacheButtonSelect);
            LocalMediaPage.SetActive(!LocalDataCache.GetInstance.cacheButtonSelect);
        }
        // Assigning isOn raises onValueChanged only when the value actually changes, so ResetGroup
        // called from a handler settles once both toggles match the flag.
        Cache.isOn = LocalDataCache.GetInstance.cacheButtonSelect;
        Local.isOn = !LocalDataCache.GetInstance.cacheButtonSelect;
        ChangeText(!LocalDataCache.GetInstance.cacheButtonSelect);
        EnterOrExitLocalMedia();
    }

    public void OnCacheButtonValueChange(bool val)
    {
        CacheMediaPage.SetActive(val);
        LocalDataCache.GetInstance.cacheButtonSelect = val;
        ResetGroup();
        LocalMediaPage.SetActive(!val);
    }

    public void OnLocalButtonValueChange(bool val)
    {
        CacheMediaPage.SetActive(!val);
        LocalMediaPage.SetActive(val);
        LocalDataCache.GetInstance.cacheButtonSelect = !val;
        ResetGroup();
    }

    /// <summary>
    /// ResetGroup passes true when the local tab is chosen. Then LocalText gets size 20 at full
    /// opacity and CacheText gets size 18 at 0.6 alpha; with false the two swap, so the chosen
    /// tab's label is the larger, opaque one.
    /// </summary>
    public void ChangeText(bool val)
    {
        Color outColor = Color.white;
        Color selectColor = Color.white;
        selectColor.a = 1;
        outColor.a = 0.6f;
        Text selectTextt;
        Text outText;
        if (val)
        {
            selectTextt = CacheText;
            outText = LocalText;
        }
        else
        {
            selectTextt = LocalText;
            outText = CacheText;
        }
        outText.fontSize = 20;
        outText.color = selectColor;
        selectTextt.fontSize = 18;
        selectTextt.color = outColor;
    }

    /// <summary>
    /// LocalMediaPage receives OnEnter only while the Local toggle is on, and OnExit otherwise.
    /// </summary>
    private void EnterOrExitLocalMedia()
    {
        if (Local.isOn)
        {
            MediaPage.OnEnter();
        }
        else
        {
            MediaPage.OnExit();
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, true);
    }

    public override void OnExit(BaseContext context)
    {
        // The local page is exited before the base transition runs.
        MediaPage.OnExit();
        base.OnExit(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, true);
    }

    void Update()
    {

    }

    public void OnSlide(AxisEventData eventData)
    {
        if (eventData.moveDir == MoveDirection.Left)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_Left_EVENT, null);
        }
        else if (eventData.moveDir == MoveDirection.Right)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_RIGHT_EVENT, null);
        }
    }
}
