/*
 * Displays one local media entry inside a list. The data setter fills in title, size and mode, and
 * the selected setter shows a tick and writes the flag back into the entry. Pointer Enter and Exit
 * scroll the name and show the play button and highlight. Selecting works only while
 * LocalMediaPage.selectStatu is true. Each instance subscribes in Awake to "LocalStatu" and
 * "LoadThumbNail" and unsubscribes in OnDestroy; a thumbnail is fetched once Show is set true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using RallaLia.UI;

public class LocalMediaItem : MonoBehaviour, ISelect, IData, IUEventListener, IListItemShow
{
    private WData m_data;
    public RectTransform SelectStatu;
    public RectTransform NomalStatu;
    public GameObject SelectItem;
    private bool m_select;
    public RawImage Bg;
    public GameObject DefaultImgage;
    public Text SizeText;
    public MaskScrollText Name;
    private bool m_canSelected;
    public GameObject SelectedBg;
    private Texture CacheTexture;
    public Button PlayBtn;

    public bool EventHandler(string eventType, UEventData eventData, GameObject eventGameObject)
    {
        if (eventType == "Enter")
        {
            Name.OnScroll();
            // The play button shows only outside selecting mode; the listener added here is
            // removed again on "Exit" so it does not pile up.
            if (!LocalMediaPage.selectStatu) 
            {
                PlayBtn.gameObject.SetActive(true);
                PlayBtn.onClick.AddListener(PlayMovie);
            }
            if (SelectedBg != null)
            {
                SelectedBg.SetActive(true);
            }
            return true;
        }
        else if (eventType == "Exit")
        {
            Name.OnStopScroll();
            PlayBtn.gameObject.SetActive(false);
            PlayBtn.onClick.RemoveListener(PlayMovie);
            if (SelectedBg != null)
            {
                SelectedBg.SetActive(false);
            }
            return true;
        }
        return false;
    }

    public WData data
    {
        get
        {
            return m_data;
        }

        set
        {
            // Binding the same entry again does nothing, so repeated assignments do not refresh
            // the view.
            if (m_data == value)
            {
                return;
            }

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
            LocalMediaWData wdata = (LocalMediaWData)data;
            // Outside selecting mode the value is dropped, so neither the view nor the entry
            // changes.
            if (!LocalMediaPage.selectStatu) return;

            if (m_select == value)
            {
                return;
            }
            // Storing the flag on the entry lets DataChange restore the tick when the item is
            // bound to it again.
            wdata.selected = value;

            m_select = value;
            SelectChange();
        }
    }

    private void PlayMovie()
    {
        LocalMediaWData wdata = (LocalMediaWData)data;
        VideoDetail detail = new VideoDetail();
        detail.Title = wdata.Title;
        detail.Id = wdata.Id;
        detail.ContainerStype = ShopWindowType.LocalMedia;
        detail.VideoFrom = VideoFrom.Local;
        detail.linkValueInContainer = wdata.LocalPath;
        MovieMgr.Instance.PlayMediaVideo(new string[1] { ("file://" + wdata.LocalPath) },detail, SourceMode.SM_OFFLINE, RallaLia.UI.ContextDefine.scene_movie, FormatMode.FM_2D,SpaceMode.SM_DEFAULT, new object[] { wdata.Title });
    }

    private void DataChange()
    {
        LocalMediaWData wdata = (LocalMediaWData)data;
        Name.RealText = wdata.Title;

        SizeText.text = wdata.Size / 104448 / 10f + "M";
        if (LocalMediaPage.selectStatu)
        {
            StatuChange("selecting");
        }
        else
        {
            StatuChange("normal");
        }
        // Restores the tick from the entry's stored flag.
        if (wdata.selected)
        {
            selected = true;
        }
    }
    private bool _show = false;

    private void LoadImage()
    {
        // A texture that is already loaded is reused; otherwise nothing loads until Show has been
        // set true.
        if (ShowImage())
        {
            return;
        }
        if (!_show)
        {
            return;
        }
        LocalMediaWData wdata = (LocalMediaWData)data;
        if (System.IO.File.Exists(wdata.ImgUrl))
        {
            Debug.Log("success");
            // The file is read through a coroutine on Android only; on other platforms an existing
            // file causes no load.
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(LoadingThumbnail("file://" + wdata.ImgUrl));
            }
        }
        else
        {
            // With no image file yet, the plugin is asked to produce thumbnails, and
            // ThumbNailCallBack later calls LoadImage again.
            PluginInterface.RetriveMediaThumbnail();
        }
    }

    private void ThumbNailCallBack(object obj)
    {
        string[] strArr = (string[])obj;

        if (strArr != null && strArr.Length > 0)
        {
            Loom.QueueOnMainThread(() =>
            {
                LocalMediaWData wdata = (LocalMediaWData)data;
                if (wdata == null) return;
                // Every live item receives this notification, so strArr[1] is compared with the
                // entry's Id and only the matching item reloads; the check runs in the delegate
                // queued through Loom.QueueOnMainThread.
                if (strArr[1] == wdata.Id)
                {
                    LoadImage();
                }
            });
        }

    }



    private bool ShowImage()
    {
        if (CacheTexture != null)
        {
            Bg.gameObject.SetActive(true);
            Bg.texture = CacheTexture;
            DefaultImgage.SetActive(false);
            return true;
        }
        return false;
    }

    public bool Show
    {
        get
        {
            return _show;
        }
        set
        {
            _show = value;
            LoadImage();
        }
    }

    private IEnumerator LoadingThumbnail(string path)
    {
        Debug.Log(path);
        WWW www = new WWW(path);
        yield return www;
        if (www.bytes != null)
        {
            // After the download finishes, one more frame passes before the texture is cached and
            // shown.
            yield return null;
            CacheTexture = www.texture;
            ShowImage();
        }

    }

    private void SelectChange()
    {
        SelectItem.SetActive(m_select);
    }
    public void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever("LocalStatu".GetHashCode(), StatuChange);
        NotificationCenter.GetInstance().RemoveObsever("LoadThumbNail".GetHashCode(), ThumbNailCallBack);
    }

    private void StatuChange(object statu)
    {
        string stat = (string)statu;
        if (stat == "selecting")
        {
            SelectStatu.gameObject.SetActive(true);
            NomalStatu.gameObject.SetActive(false);
            // UTriggerClick is enabled only in selecting mode, so the item reacts to clicks only
            // while selecting.
            GetComponent<UTriggerClick>().enabled = true;
        }
        else
        {
            SelectStatu.gameObject.SetActive(false);
            NomalStatu.gameObject.SetActive(true);
            GetComponent<UTriggerClick>().enabled = false;
        }
    }

    void Awake()
    {
        NotificationCenter.GetInstance().AddObsever("LocalStatu".GetHashCode(), StatuChange);
        NotificationCenter.GetInstance().AddObsever("LoadThumbNail".GetHashCode(), ThumbNailCallBack);
    }

    void Update()
    {
    }
}
