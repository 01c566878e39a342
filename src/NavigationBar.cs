/*
 * Renders the left channel list through a ListDataRenderer, either from MainView.recoverData or
 * from OneLevelChannelModel after a network check. It hooks every item so that selecting it
 * changes channel. A non-leaf channel loads labels into the top tag bar; a leaf channel clears the
 * tags and opens a level-one panel; the view title is positioned either way. Up and down buttons
 * tween the scroll one item at a time when the list holds more than allowShowMax items. Alpha and
 * scale are stored unless marked temporary, and pointer exit returns to the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;


public class NavigationBar : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {

    /// <summary>
    /// Assigned by MainView.navigationBar right after instantiation; Open and ChangeChannel
    /// dereference it.
    /// </summary>
    [HideInInspector]
    public MainView mainView;

    public GameObject upBtn;
    public GameObject downBtn;

    private ListDataRenderer dataRender;

    //记录滑块位置
    private int mNowSliderPos = 0;
    /// <summary>
    /// The setter silently rejects values outside 0..ItemCount-allowShowMax, or any value while
    /// dataRender is null. Example: with 10 items the accepted range is 0..4.
    /// </summary>
    private int nowSliderPos
    {
        get
        {
            return mNowSliderPos;
        }
        set
        {
            if (dataRender != null && value >= 0 && value <= dataRender.ItemCount - allowShowMax)
            {
                mNowSliderPos = value;
            }
            
        }
    }
    /// <summary>
    /// Number of items visible at once; lists this size or shorter hide the up and down buttons.
    /// </summary>
    private int allowShowMax = 6;
   
    //记录激活的子项列表
    public WData Data
    {
        get;
        set;
    }

    public WData nowSelectedItemData
    {
        get;
        set;
    }
    /// <summary>
    /// Read live from the first VRScrollRect in the children on every access.
    /// </summary>
    public float nowScrollPos
    {
        get
        {
            return transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition;
        }
    }

    /// <summary>
    /// Persistent alpha that OnPointerExit and MainView's undimming return to; temporary calls do
    /// not change it.
    /// </summary>
    private float canvasAlpha = 1f;
    public float CanvasAlpha
    {
        get
        {
            return canvasAlpha;
        }
    }
    //调整菜单栏显示状态
    public void SetCanvasGroupAlpha(float alpha,bool isTempory = false)
    {
        CanvasGroup group = this.GetComponent<CanvasGroup>();
        if (group == null)
        {
            group = this.gameObject.AddComponent<CanvasGroup>();
        }
        if (!isTempory)
        {
            this.canvasAlpha = alpha;
        }
        group.alpha = alpha;
    }

    public void SetCanvasGroupInterable(bool isOn)
    {
        CanvasGroup group = this.GetComponent<CanvasGroup>();
        if (group == null)
        {
            group = this.gameObject.AddComponent<CanvasGroup>();
        }
        group.interactable = isOn;
        group.blocksRaycasts = isOn;
    }

    //对左右面板进行缩放
    private float canvasScale = 1f;
    /// <summary>
    /// Tweens the uniform scale over 0.2 s with DOTween; only non-temporary calls update
    /// canvasScale.
    /// </summary>
    public void SetLocalScale(float scale, bool isTempory = false)
    {
        if (!isTempory)
            this.canvasScale = scale;

        this.transform.DOScale(scale, 0.2f);
    }

    void OnEnable()
    {
        // Re-enables the scroll rect, which RequestData turns off for short lists.
        this.transform.GetComponentInChildren<VRScrollRect>().enabled = true;
    }

    public void Open(bool isRecover = false)
    {
 
        dataRender = this.GetComponentInChildren<ListDataRenderer>();

        if(dataRender != null)
        {

            if (isRecover)
            {
                dataRender.SetListData(mainView.recoverData.navigationData);
                // Arrows are hidden for short lists, but unlike RequestData this path leaves the
                // scroll rect enabled.
                if (mainView.recoverData.navigationData.Count <= allowShowMax)
                {
                    upBtn.SetActive(false);
                    downBtn.SetActive(false);
                }
                this.Data = mainView.recoverData.navigationData;
                dataRender.SetItemToggleOn(mainView.recoverData.activatedNgItemData);
                // Restores the saved scroll position; items are not re-triggered, since MainView
                // restores the panels itself.
                this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition = mainView.recoverData.navigationScrollPos;
                dataRender.SetItemEvent(ProcessItemEvent);
                nowSelectedItemData = mainView.recoverData.activatedNgItemData;

                // Title placement repeats ChangeChannel's rule: non-leaf channels use the high
                // position, leaf channels the low one.
                if (!(nowSelectedItemData as OneLevelChannelData).IsLeaf)
                {
                    mainView.viewTitle.SetHighPos();
                    mainView.viewTitle.SetTitle((nowSelectedItemData as OneLevelChannelData).IsHome, (nowSelectedItemData as OneLevelChannelData).channelName);                   
                }
                else
                {                    
                    mainView.viewTitle.SetLowPos();
                    mainView.viewTitle.SetTitle((nowSelectedItemData as OneLevelChannelData).IsHome, (nowSelectedItemData as OneLevelChannelData).channelName);
                    }
            }
            else
            {
                // Fresh opening goes through the network-status check before requesting the
                // channels.
                NetTools.DoWithDetecteNetStatus(RequestData);                
            }
        }
        else
        {
            Debug.LogError("NavigationBar下没有ListDataRender！");
        }

    }

    /// <summary>
    /// On failure the error path hands RequestData itself to NetErrorWithTryAgain, so a retry
    /// repeats the whole request.
    /// </summary>
    private void RequestData()
    {
        OneLevelChannelModel.Instance.GetTotleChannel(new System.Action<WData>((WData data) =>
        {
            if (data != null)
            {
                this.Data = data;
                ///渲染导航条项列表
                dataRender.SetListData(data);

                dataRender.SetItemEvent(ProcessItemEvent);

                //激活第一项
                if (data.Count > 0)
                {
                    // Selects the first channel by switching its Toggle on.
                    dataRender.GetItemByIndex(0).GetComponent<Toggle>().isOn = true;
                }

                //不超过最大显示数量，隐藏上下切换按钮
                if (data.Count <= allowShowMax)
                {
                    upBtn.SetActive(false);
                    downBtn.SetActive(false);
                    this.transform.GetComponentInChildren<VRScrollRect>().enabled = false;
                }
            }
            else
            {
                Debug.LogError("Data Return Error!");
            }
        }), new System.Action<ErrorData>((ErrorData errorData) =>
        {
            NetTools.NetErrorWithTryAgain(RequestData);
        }));
    }

    /// <summary>
    /// Handed to dataRender.SetItemEvent. nowSelectedItemData is updated only inside the
    /// network-checked callback, just before the channel changes.
    /// </summary>
    private void ProcessItemEvent(GameObject o)
    {
        o.GetComponent<NavigationItem>().onTrigger = new System.Action<OneLevelChannelData>((OneLevelChannelData d) =>
        {
            NetTools.DoWithDetecteNetStatus(() =>
            {              
                nowSelectedItemData = d;

                ChangeChannel(d);               
            });
        });
    }
    

    /// <summary>
    /// Non-leaf channels fetch their labels asynchronously for the tag bar while the title updates
    /// at once; leaf channels empty the tag bar and open page 1 of the level-one panel.
    /// </summary>
    private void ChangeChannel(OneLevelChannelData data)
    {
        
        if (data != null)
        {
            if (!data.IsLeaf)
            {
                OneLevelChannelModel.Instance.GetLabelData(data.code, new System.Action<WData>((WData sd) =>
                 {
                     mainView.topTagBar.Open(sd, data.IsHome, false);
                 }));


                mainView.viewTitle.SetHighPos();
                mainView.viewTitle.SetTitle(data.IsHome, data.channelName);
            }
            else
            {
                mainView.topTagBar.SetEmpty();
                mainView.panelsManager.OpenOneLevelPanel(data.code, data.SType,1,false);

                mainView.viewTitle.SetLowPos();
                mainView.viewTitle.SetTitle(data.IsHome, data.channelName);
            }
        }
        else
        {
            Debug.LogError("onelevelchannelData is null!");
        }
    }

    //向下切换按钮
    public void DownItem()
    {
        //如果大于允许展示最大数量则滑动
        if (dataRender.ItemCount > allowShowMax)
        {
            // The target position is 1 - step/range. Example: 10 items give a range of 4; stepping
            // from 1 to 2 tweens to 1 - 2/4 = 0.5 over 0.3 s. A step beyond the range is not
            // stored by the nowSliderPos setter.
            int temp = nowSliderPos + 1;
            if (temp > 0 && temp <= dataRender.ItemCount - allowShowMax)
            {
                DOTween.To(() =>
                {
                    return this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition;
                }, x =>
                {
                    this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition = x;
                }, 1f - (temp * 1f) / (dataRender.ItemCount - allowShowMax), 0.3f);
            }
            else
            {
                this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition = 1f - (temp * 1f) / (dataRender.ItemCount - allowShowMax);
            }
            
            nowSliderPos = temp;
        }
    }

    //向上
    public void UpItem()
    {
        if (dataRender.ItemCount > allowShowMax)
        {
            // Example: 10 items, position 4; temp 3 tweens to 1 - 3/4 = 0.25.
            int temp = nowSliderPos - 1;
            if (temp >= 0 && temp < dataRender.ItemCount - allowShowMax)
            {
                DOTween.To(() =>
                {
                    return this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition;
                }, x =>
                {
                    this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition = x;
                }, 1f - (temp * 1f) / (dataRender.ItemCount - allowShowMax), 0.3f);
            }
            else {
                this.transform.GetComponentInChildren<VRScrollRect>().verticalNormalizedPosition = 1f - (temp * 1f) / (dataRender.ItemCount - allowShowMax);
            }
            nowSliderPos = temp;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering shows the bar at full alpha and scale without changing the stored values.
        SetCanvasGroupAlpha(1f, true);
        SetLocalScale(1f,true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SetCanvasGroupAlpha(this.canvasAlpha, true);
        SetLocalScale(this.canvasScale,true);
    }

}
