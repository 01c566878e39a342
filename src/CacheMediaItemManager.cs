/*
 * Drives one slot in the cached-downloads grid: it shows a DownloadData's name, size, thumbnail
 * and progress, and switches its pause, continue, error and play controls by download state.
 * UpdateItemData binds an item, applies its current state at once and registers CallBackStatus as
 * the item's status listener; Update then refreshes the progress fill every 0.2 seconds. Selection
 * taps write through to the item's selected flag and to CacheMediaPageManager's SelectNum and
 * DeleteList, which that page reads when it redraws or deletes. A failed download can be retried
 * through OnDownloadError, which arms an error toast.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

public class CacheMediaItemManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    protected string MediaId;
    protected int ItemState;
    public WebImage ItemTexture;
    public MaskScrollText MediaName;
    public Text MediaSize;

    float loadPercent = 0;

    public Image loadbtnPer_img;
    public Image selectbtnPer_img;
    public Image contibtnPer_img;

    public Button downloadBtn;
    public Button continueBtn;
    public Button Select_btn;
    public Button playBtn;
    public Button ErrorBtn;

    public Button ItemPrefab;
    public GameObject selectImg;
    /// <summary>
    /// The bound item, set by UpdateItemData and read by every handler, so Update and the buttons
    /// rely on the page manager calling UpdateItemData in the same step that activates this slot.
    /// </summary>
    public DownloadData data;
    public bool isSelect = false;
    public Texture defaultimage;

    public Image status_img;
    public Sprite waitingSprite;
    public Sprite stopSprite;
    public GameObject maskImage;
    public GameObject OtherBtnObj;

    public GameObject Select_whiteImg;
    public GameObject Select_maskImg;

    private Task task;

    /// <summary>
    /// Seconds of real time between progress refreshes; realtimeSinceStartup ignores
    /// Time.timeScale, so slowing or pausing the game clock does not stop the refresh.
    /// </summary>
    private float Delay = 0.2f;
    private float CurrentTime;
    WaitForSeconds A = new WaitForSeconds(2.0f);

    // Use this for initialization
    void Start()
    {
        Select_btn.gameObject.SetActive(false);

        CurrentTime = Time.realtimeSinceStartup;
        // While loading, the visible downloadBtn acts as pause; continueBtn, shown for waiting or
        // stopped items, restarts the download.
        downloadBtn.onClick.AddListener(() =>
        {
            data.Pause();
            Debug.Log("暂停");
        });
        continueBtn.onClick.AddListener(() =>
        {
            data.Start();
            Debug.Log("继续");
        });
    }


    // Update is called once per frame
    void Update()
    {
        // With Delay 0.2, a frame 0.25 s after the last refresh refreshes again, one 0.15 s after
        // it does not.
        if (Time.realtimeSinceStartup - CurrentTime >= Delay)
        {
            RefreshLoadingPercent();
            CurrentTime = Time.realtimeSinceStartup;
        }
    }

    public void OnItemClick()//下载item 播放
    {
        MovieMgr.Instance.PlayDownLoadVideo(ContextDefine.scene_movie, data.GetDetail(), data.VideoType, data.RenderType, data.PlayUrl);
        Debug.Log("播放" + data.PlayUrl);
    }

    public void UpdateItemData(DownloadData _data)
    {
        // The item shown before stops driving this slot, unless a slot filled earlier already
        // listens to it.
        if (data != null && data.DownLoadStaus == (System.Action<DownloadStatu>)CallBackStatus) data.AddStatuListener(null);
        data = _data;
        MediaName.RealText = data.Name;
        // Shown in megabytes: dividing by 1048576 (2^20) turns 52428800 into 50, displayed as 50M.
        MediaSize.text = (data.TotalSize / 1048576).ToString() + "M";
        ItemTexture.ImageUrl = _data.PicUrl;
        // Applying the current state first sets the controls right away instead of waiting for the
        // item's next status change.
        CallBackStatus(_data.DType);
        // The item keeps one listener, so this slot replaces any earlier one.
        data.AddStatuListener(CallBackStatus);
        Debug.Log("loadStatus==>" + _data.DType);
        Debug.Log("dataseize==>" + (_data.TotalSize / 1048576));
    }

    /// <summary>
    /// Maps a download state to the slot's controls: Loading shows the pause button, Wating and
    /// Stop show continue with their own status sprite and fill, Complete hides all of them and
    /// removes the mask, Error shows the error button. Any other state leaves the controls
    /// unchanged.
    /// </summary>
    public void CallBackStatus(DownloadStatu status)
    {
        if (status == DownloadStatu.Loading)
        {
            downloadBtn.gameObject.SetActive(true);
            continueBtn.gameObject.SetActive(false);
            ErrorBtn.gameObject.SetActive(false);
            maskImage.SetActive(true);
        }
        else if (status == DownloadStatu.Wating)
        {
            continueBtn.gameObject.SetActive(true);
            status_img.sprite = waitingSprite;
            downloadBtn.gameObject.SetActive(false);
            ErrorBtn.gameObject.SetActive(false);
            maskImage.SetActive(true);
            setPercent(data.Process);
        }
        else if (status == DownloadStatu.Stop)
        {
            continueBtn.gameObject.SetActive(true);
            status_img.sprite = stopSprite;
            downloadBtn.gameObject.SetActive(false);
            ErrorBtn.gameObject.SetActive(false);
            maskImage.SetActive(true);
            setPercent(data.Process);
        }
        else if (status == DownloadStatu.Complete)
        {
            // Play stays disabled while the page is in edit mode; otherwise a finished item can be
            // played from the slot and the play button.
            if (CacheMediaPageManager.GetInstence().isEdit)
            {
                ItemPrefab.GetComponent<Button>().interactable = false;
                playBtn.GetComponent<Button>().interactable = false;
            }
            else
            {
                ItemPrefab.GetComponent<Button>().interactable = true;
                playBtn.GetComponent<Button>().interactable = true;
            }
            downloadBtn.gameObject.SetActive(false);
            continueBtn.gameObject.SetActive(false);
            ErrorBtn.gameObject.SetActive(false);
            maskImage.SetActive(false);
            // A finished download has used disk space, so the page's free-space readout is
            // refreshed.
            CacheMediaPageManager.GetInstence().SetStoreSpace();
        }
        else if (status == DownloadStatu.Error)
        {
            // Posting before removing matters: the observer that OnDownloadError added still
            // receives this notification and shows the toast, then is removed, so each retry shows
            // it at most once.
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.CACHE_DOWNLOAD_ERROR_RESULT);
            NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.CACHE_DOWNLOAD_ERROR_RESULT, OnListerErrorResult);
            continueBtn.gameObject.SetActive(false);
            downloadBtn.gameObject.SetActive(false);
            ErrorBtn.gameObject.SetActive(true);
            maskImage.SetActive(true);
            Debug.Log(MediaName.RealText + "下载错误");
        }
    }

    void RefreshLoadingPercent()
    {
        // Only for Loading and Complete is the size label also rewritten from TotalSize; both
        // branches update the fill.
        if (data.DType == DownloadStatu.Complete || data.DType == DownloadStatu.Loading)
        {
            setPercent(data.Process);
            MediaSize.text = (data.TotalSize / 1048576).ToString() + "M";
            Debug.Log("data.TotalSize==》" + data.TotalSize);
        }
        else
        {
            setPercent(data.Process);
        }
    }
    /// <summary>
    /// Writes the same fraction to the pause and continue buttons' fill images, so whichever is
    /// visible shows progress; Unity clamps fillAmount to 0..1, so 0.5 fills half.
    /// </summary>
    void setPercent(float per)
    {
        loadbtnPer_img.GetComponent<Image>().fillAmount = per;
        contibtnPer_img.GetComponent<Image>().fillAmount = per;
    }

    /// <summary>
    /// Registers the error toast before restarting, so a restart that fails again reaches
    /// CallBackStatus(Error), whose post triggers the toast.
    /// </summary>
    public void OnDownloadError()
    {
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.CACHE_DOWNLOAD_ERROR_RESULT, OnListerErrorResult);
        data.Start();
    }
    void OnListerErrorResult(object x)
    {
        ToastViewManager.GetInstence().ShowAutoDisappearDialog("缓存错误，无法继续下载", 3);
    }
    /// <summary>
    /// Toggles selection from a tap and keeps the page's SelectNum and DeleteList in step; e.g.
    /// with 2 of 5 selected, selecting a third gives SelectNum 3 and SetSelectNum then shows 全选
    /// (3/5).
    /// </summary>
    public void OnSelectBtnFun()
    {
        isSelect = !isSelect;
        data.selected = isSelect;
        selectImg.SetActive(isSelect);
        Debug.Log("selectImg ==>" + isSelect);
        if (isSelect)
        {
            selectbtnPer_img.gameObject.SetActive(true);
        }
        else
        {
            selectbtnPer_img.gameObject.SetActive(false);
        }
        Debug.Log("isSelect===>" + isSelect);
        if (isSelect)
        {
            CacheMediaPageManager.GetInstence().SelectNum++;
            Debug.Log("GetInstence().SelectNum==>" + CacheMediaPageManager.GetInstence().SelectNum);
            CacheMediaPageManager.GetInstence().DeleteList.Add(data);

        }
        else
        {
            CacheMediaPageManager.GetInstence().SelectNum--;
            CacheMediaPageManager.GetInstence().DeleteList.Remove(data);
        }
        CacheMediaPageManager.GetInstence().SetSelectNum();
    }

    /// <summary>
    /// Sets the selection look and data.selected without touching SelectNum or DeleteList; the page
    /// manager calls it when redrawing a page, where those counts are already kept.
    /// </summary>
    public void SelectItem(bool isshow)
    {
        isSelect = isshow;
        data.selected = isSelect;
        selectImg.SetActive(isshow);
        if (isshow)
        {
            selectbtnPer_img.gameObject.SetActive(true);
        }
        else
        {
            selectbtnPer_img.gameObject.SetActive(false);
        }
        Debug.Log("SelectItem=selected=》" + data.selected);
    }


    /// <summary>
    /// The select button and the other controls are shown alternately: showing one hides the other.
    /// </summary>
    public void ShowSelectBtn(bool isshow)
    {
        Select_btn.gameObject.SetActive(isshow);
        ControlOtherbtn(isshow);
    }

    public void ControlOtherbtn(bool isclose)
    {
        OtherBtnObj.SetActive(!isclose);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        MediaName.OnScroll();
        // Hover shows play and the highlight only for a completed item outside edit mode;
        // OnPointerExit hides them in every case.
        if (data.DType == DownloadStatu.Complete && !CacheMediaPageManager.GetInstence().isEdit)
        {
            playBtn.gameObject.SetActive(true);

            Select_whiteImg.SetActive(true);
            Select_maskImg.SetActive(true);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        MediaName.OnStopScroll();
        playBtn.gameObject.SetActive(false);

        Select_whiteImg.SetActive(false);
        Select_maskImg.SetActive(false);
    }

    /// <summary>
    /// Drops the observer OnDownloadError may have added, so a later error notification is not
    /// delivered to a destroyed slot.
    /// </summary>
    void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.CACHE_DOWNLOAD_ERROR_RESULT, OnListerErrorResult);
    }
}
