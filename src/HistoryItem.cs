/*
 * Shows one browse-history record as a list entry: its name, total duration as hh:mm:ss, a
 * progress bar sized by played time over total time, an invalid marker when programStatus is 0,
 * and a pay tag for dynamic programs. Assigning data redraws everything through DataChange, and
 * setting Show to true loads the background image. Awake subscribes to the "HistorySelect"
 * notification and OnDestroy unsubscribes; the notification switches the item between the
 * selecting and normal layouts. Pointer Enter and Exit events show and hide the highlight and the
 * play button. The play button fetches a detail for the record's window type and passes the
 * resulting VideoDetail to MovieMgr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CustomEvent;
using UnityEngine.EventSystems;
using com.util;
using Mivetix.Models;
using Mivetix;
using RallaLia.UI;
public class HistoryItem : MonoBehaviour,ISelect,IData,IUEventListener,IListItemShow {

    private WData m_data;
    private bool m_select = false;
    private bool m_canSelected = false;

    public RectTransform SelectStatu;
    public RectTransform NomalStatu;
	public GameObject SelectItem;
	public WebImage Bg;
	public MaskScrollText Name;
    public GameObject SelectedBg;

    public GameObject Invalid;
    public Button PlayBtn;
    public Text TotalPlayTime;

    public RectTransform ProcessImage;

    public GameObject TimeGO;

    public GameObject needPayTagPrefab;
    public Transform leftTagsRoot;

    /// <summary>
    /// -1 means the bar's full width has not been read yet. The first DataChange stores the prefab
    /// width, so later records scale from the full width rather than from an earlier record's
    /// shortened bar.
    /// </summary>
    private float m_processFullWidth = -1f;
    /// <summary>
    /// The pay tag instance this item owns. Each DataChange destroys it before it may create a new
    /// one, so a reused item never collects several tags.
    /// </summary>
    private GameObject m_payTag;

    /// <summary>
    /// Returns true when the event is consumed. Any event other than "Enter" or "Exit" is treated
    /// as a click on the entry.
    /// </summary>
    public bool EventHandler(string eventType, UEventData eventData, GameObject eventGameObject)
    {
        // Enter starts the name scroll and shows the highlight. It shows the play button and adds
        // its listener only when the record is not marked invalid. Exit undoes this through
        // OnDisable, which also removes the listener.
        if (eventType == "Enter")
        {
            Name.OnScroll();
            if (SelectedBg != null)
            {
                SelectedBg.SetActive(true);
            }

            if (!Invalid.activeSelf)
            {
                PlayBtn.gameObject.SetActive(true);
                PlayBtn.onClick.AddListener(OnClickPlayBtn);
            }
                
            return true;
        }
        if (eventType == "Exit")
        {
            OnDisable();
            return true;
        }
        // Any other event is a click. For a record with programStatus 0 outside selection mode, it
        // shows a one-button "program removed" dialog and consumes the event. Otherwise it returns
        // false and the event is left unconsumed.
        BrowsHistoryData mdata = (BrowsHistoryData)data;
        if ((int)mdata.programStatus == 0 && !JBrowseHistoryPanel.SelectStatu)
        {
            ToastViewManager.GetInstence().ShowSingleBtnDialog("异常提示", "抱歉,该节目已下架，无法播放！", "确定", null);
            return true;
        }
        return false;
    }

    private bool _show = false;
    private bool ImageNotLoaded = false;
    private bool Loading = false;
    public bool Show
    {
        get
        {
            return _show;
        }
        set
        {
			_show = value;
			// Only a true value assigns the image URL; setting false leaves the loaded image in
			// place.
			if (_show)
			{
                BrowsHistoryData mdata = (data as BrowsHistoryData);
				Bg.ImageUrl = mdata.pic_url;
			}
        }
    }

    public WData data
    {
        get
        {
            return m_data;
        }
        set
        {
            // Assigning the same reference skips DataChange, so rebinding an unchanged record does
            // not redraw it.
            if (m_data == value)
                return;
            m_data = value;
            DataChange();
        }
    }

    public bool selected
    {
        get
        {
            return m_select;
        }
        set
        {
            // Changes are ignored outside selection mode. An accepted value is also written to the
            // record, so it survives when the item is rebound and DataChange reads mdata.selected
            // again.
            if (!JBrowseHistoryPanel.SelectStatu)
                return;
             if (m_select == value)
                return;
            BrowsHistoryData mdata = (BrowsHistoryData)data;

            m_select = value;
            mdata.selected = m_select;
            SelectChange();
        }
    }

    /// <summary>
    /// Live maps to "live", Wasu and Lewo map to "recorded", and every other VideoFrom maps to
    /// "content_packge".
    /// </summary>
    public string getVedioType(VideoDetail vd)
    {
        string type = "live";
        switch (vd.VideoFrom)
        {
            case VideoFrom.Live:
                type = "live";
                break;
            case VideoFrom.Wasu:
            case VideoFrom.Lewo:
                type = "recorded";
                break;
            default:
                type = "content_packge";
                break;
        }

        return type;
    }

    void OnClickPlayBtn()
    {
        BrowsHistoryData mdata = (BrowsHistoryData)data;
        if ((int)mdata.programStatus == 0)
        {
            ToastViewManager.GetInstence().ShowSingleBtnDialog("异常提示", "抱歉,该节目已下架，无法播放！", "确定", null);
            return;
        }

		NetTools.DoWithDetecteNetStatus(delegate {

			ShopWindowData mData = (ShopWindowData)data;
			switch (mData.stype)
			{
			case ShopWindowType.Film:
				// For films, the scale effect is reset first. The resume point is the played
				// fraction: playTime 1800 of TotalTime 3600 gives a CurrentProgress of 0.5.
				// Playback starts only when the detail has a Url.
				ShopWindowModel.Instance.GetFilmDetail(mData.linkArrangeValue, delegate(WData d)
					{

						if(GetComponent<ScaleEffectAsLayoutItem>() != null)
						{
							GetComponent<ScaleEffectAsLayoutItem>().OnPointerExit(null);
						}

						VideoDetail vd = (d as FilmDetailData).GetDetail();

						MovieMgr.Instance.CurrentPlaySetting.HistoryFlag = true;

						MovieMgr.Instance.CurrentPlaySetting.CurrentProgress = (float)mdata.playTime / (float)mdata.TotalTime;

						if (vd.Url != null)
						{
							UICanvas.Instance.Restore();
							MovieMgr.Instance.PlayVideo(vd);
						}

					}
				);
				break;
			case ShopWindowType.LiveRadio:
			case ShopWindowType.Teleplay:
				// Live radio and teleplay play from the start, because no progress is set for
				// them.
				ShopWindowModel.Instance.GetLiveDetail(mData.linkArrangeValue, delegate(WData d)
					{
						VideoDetail vd = (d as LivePlayData).GetDetail();

						if (vd.Url != null)
						{
							UICanvas.Instance.Restore();
							MovieMgr.Instance.PlayVideo(vd);
						}

					}
				);
				break;
			case ShopWindowType.DynamicProgram:
				// Dynamic programs copy the container fields onto the detail before playing.
				ShopWindowModel.Instance.GetDynamicProgramDetail(mData.linkArrangeValue, delegate(WData d)
					{
						VideoDetail vd = (d as CinemaInteractData).GetDetail();
						if (vd != null)
						{
							vd.ContainerCode = mData.ContainerCode;
							vd.ContainerStype = mData.ContainerStype;
							vd.linkValueInContainer = mData.linkArrangeValue;


							MovieMgr.Instance.PlayVideo(vd);
						}
					}
				);
				break;
			// Arrange and Recommendpage fall through to a break and do nothing.
			case ShopWindowType.Arrange:

			case ShopWindowType.Recommendpage:
				break;
			}
              
			});
    }

    void DataChange()
    {
        BrowsHistoryData mdata = (BrowsHistoryData)data;
        Name.RealText = mdata.shop_window_name;
        TotalPlayTime.text = GetHourAndMinute(mdata.TotalTime);
        // A TotalTime of 0 hides the time group and skips the division. When playTime is greater
        // than TotalTime, the clamp below keeps the bar at full width.
        if (mdata.TotalTime != 0)
        {
            TimeGO.SetActive(true);
            float playscale = (float)mdata.playTime / (float)mdata.TotalTime;
            playscale = playscale > 1 ? 1 : playscale;
            Vector2 sizedelta = ProcessImage.sizeDelta;
            if (m_processFullWidth < 0f)
                m_processFullWidth = sizedelta.x;
            // Scales the bar's full width, e.g. 0.25 of 200 gives 50.
            ProcessImage.sizeDelta = new Vector2(playscale * m_processFullWidth, sizedelta.y);
        }
        else
        {
            TimeGO.SetActive(false);
        }

        Invalid.SetActive((int)mdata.programStatus == 0);

       if (JBrowseHistoryPanel.SelectStatu)
		{
            StatuChange("selecting");
        }
        else
        {
            StatuChange("normal");
        }

        // A true flag goes through the selected setter. A false flag clears the field directly and
        // refreshes the marker, so a reused item does not keep an earlier record's tick.
        if (mdata.selected)
        {
            selected = true;
        }
        else
        {
            m_select = false;
            SelectChange();
        }

        if (m_payTag != null)
        {
            Destroy(m_payTag);
            m_payTag = null;
        }

        if (mdata.stype == ShopWindowType.DynamicProgram)
        {
            GameObject VideoPayTag = GameObject.Instantiate<GameObject>(needPayTagPrefab, leftTagsRoot, false);
            VideoPayTag.GetComponent<VideoPayTag>().VideoCornerType = CornerType.DynamicProgram;
            m_payTag = VideoPayTag;

        }
    }

    /// <summary>
    /// Splits seconds into two-digit fields. For example, 3725 gives h=1, m=(3725-3600)/60=1 and
    /// s=5, so the result is "01:01:05".
    /// </summary>
    string GetHourAndMinute(int time)
    {
        int h =  time / 3600;
        int m = (time - h*3600)/60;

        int s = time - 3600 * h - 60 * m;
    
        string hour =  h.ToString("00");
        string min  =  m.ToString("00");
        string second = s.ToString("00");
                  
        return hour + ":" + min + ":" + second;
    }

    void SelectChange()
    {
        if (m_select)
        {

            SelectItem.SetActive(true);
        }
        else
        {
            SelectItem.SetActive(false);
        }
    }

    public void OnDestroy()
    {
        // The key must match the hashed "HistorySelect" key used in Awake, or the callback stays
        // registered after the item is destroyed.
        NotificationCenter.GetInstance().RemoveObsever("HistorySelect".GetHashCode(), StatuChange);
    }

    /// <summary>
    /// Also called directly on the Exit event, to stop the scroll and hide the highlight and play
    /// button.
    /// </summary>
    void OnDisable()
    { 
        Name.OnStopScroll();
        if (SelectedBg != null)
        {
            SelectedBg.SetActive(false);
        }
        PlayBtn.gameObject.SetActive(false);
        PlayBtn.onClick.RemoveListener(OnClickPlayBtn);
    }

    void StatuChange(System.Object statu)
    {
        // The notification payload must be a string. "selecting" shows the selection layout and
        // enables UTriggerClick; any other value restores the normal layout.
        string st = (string)statu;
        if (st == "selecting")
        {
            SelectStatu.gameObject.SetActive(true);
            NomalStatu.gameObject.SetActive(false);
            GetComponent<UTriggerClick>().enabled = true;
            m_canSelected = true;
      }
        else
        {
            SelectStatu.gameObject.SetActive(false);
            NomalStatu.gameObject.SetActive(true);
            GetComponent<UTriggerClick>().enabled = false;
            m_canSelected = false;
        }

    }

    void Awake()
    {

        NotificationCenter.GetInstance().AddObsever("HistorySelect".GetHashCode(), StatuChange);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
