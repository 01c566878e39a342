/*
 * Drives the local video management page through three modes, Normal, Importing and Editor. Each
 * mode switches which button bar is visible, which listeners are attached and what the shared page
 * slider shows. EnterLocal reloads the imported videos from SDKUtil. It runs on Start and after an
 * import, a delete or an import cancel. The SelectList renders the data and reports selection
 * changes back through SelectValueChange. ChangeStatu is where panels and listeners are toggled,
 * pairing each mode's Enable call with the Disable calls of the other two. The Normal page number
 * is kept in LocalDataCache, and currentPage caps it at the list's page count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

/// <summary>
/// Page modes handled by ChangeStatu.
/// </summary>
public enum CurrentStatu
{
	Normal,
	Importing,
	Editor,
};

public class LocalMediaPage : MonoBehaviour
{
    /// <summary>
    /// 空无视频状态
    /// </summary>
    public GameObject NoVideInput;

    /// <summary>
    /// 普通状态
    /// </summary>
    public GameObject NormalStatus;

    /// <summary>
    /// 导入视频状态
    /// </summary>
    public GameObject ImportStatus;

    /// <summary>
    /// 编辑状态
    /// </summary>
    public GameObject EditorStatus;
    /// <summary>
    /// 视频列表父对象
    /// </summary>
    public GameObject VideoInfo;

    /// <summary>
    /// 空视频状态下添加视频按钮
    /// </summary>
    public Button NoVideoImportBtn;

    /// <summary>
    /// 导入视频
    /// </summary>
    public Button InputVideo;

    /// <summary>
    /// 取消导入
    /// </summary>
    public Button InputCancel;

    /// <summary>
    /// 导入状态下全选
    /// </summary>
    public Button ImporAll;

    /// <summary>
    /// 导入状态下选择视频信息
    /// </summary>
    public Text ImportSelectInfo;

    /// <summary>
    /// 编辑状态下选择信息
    /// </summary>
    public Text EditorSelectInfo;

    /// <summary>
    /// 删除视频按钮
    /// </summary>
    public Button EditorDeleteBtn;

    /// <summary>
    /// 取消删除
    /// </summary>
    public Button EditorCancelBtn;

    /// <summary>
    /// 编辑状态下全选
    /// </summary>
    public Button EditorAll;

    /// <summary>
    /// 普通状态下编辑按钮
    /// </summary>
    public Button NormalEditorBtn;

    /// <summary>
    /// 普通状态下导入按钮
    /// </summary>
    public Button NormalInputBtn;

    /// <summary>
    /// Points at ImportSelectInfo or EditorSelectInfo, whichever mode was entered last. It is null
    /// until the first one is entered, and then SelectValueChange skips the label.
    /// </summary>
    private Text m_currentSelectInfo;

    /// <summary>
    /// 列表
    /// </summary>
    public SelectList List;

	/// <summary>
	/// 是不是当前状态,打开软键盘以后，不允许上下滑动listView
	/// </summary>
	public static bool selectStatu = false;

    /// <summary>
    /// 标题
    /// </summary>
    public Text Title;

    /// <summary>
    /// 当前状态. None until the first load, so that load sets up the Normal layout and its listeners.
    /// </summary>
    private CurrentStatu? m_statu;

	private int currentPage {
		get {
			// Caps the cached page at the list's page count. Example: cached page 5 with 3 pages
			// gives 3; an empty list gives 0.
			return LocalDataCache.GetInstance.currentLocalPage <= this.List.TotalPage ? LocalDataCache.GetInstance.currentLocalPage :  this.List.TotalPage;
		}
	}
    private void Start()
    {
		LocalMediaPage.selectStatu = false;
        // The empty-state import button is wired once here rather than per mode.
        NoVideoImportBtn.onClick.AddListener(OnInputButtonStart);

        List.OnSelectValueChange += SelectValueChange;


		EnterLocal();
    }

    private void OnDisable()
    {
    }

	public void OnEnter()
	{
		// Re-initialises the shared slider with the total pages, the current page and SetPageData
		// as its callback.
		NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData (this.List.TotalPage, this.currentPage, SetPageData, false));
	} 
   
    public void OnExit()
	{
        // Zero pages and a null callback reset the slider while this page is away.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(0,0, null,false));
    }

   private void OnEnable()
   {
    }

    private void EnableEditor()
    {
        EditorDeleteBtn.onClick.AddListener(OnEditorDeleteBtnClick);
        EditorCancelBtn.onClick.AddListener(OnEditorCancelBtnClick);
		// Editor select-all reuses the import toggle, which acts on whatever data the list holds.
		EditorAll.onClick.AddListener (OnImporAllBtnClick);
    }

    private void DisableEditor()
    {
        EditorDeleteBtn.onClick.RemoveListener(OnEditorDeleteBtnClick);
        EditorCancelBtn.onClick.RemoveListener(OnEditorCancelBtnClick);
		EditorAll.onClick.RemoveListener (OnImporAllBtnClick);
    }

    private void EnableImport()
    {
        InputVideo.onClick.AddListener(OnInputVideoBtnClick);
        InputCancel.onClick.AddListener(OnInputCancelBtnClick);
		ImporAll.onClick.AddListener (OnImporAllBtnClick);
        // Select-all is disabled, both for clicks and raycasts, when there is nothing to select.
        if (List.ListData.Count <= 0)
        {
            this.ImporAll.interactable = false;
            this.ImporAll.image.raycastTarget = false;
        }
        else
        {
            this.ImporAll.interactable = true;
            this.ImporAll.image.raycastTarget = true;
        }
    }

    private void DisableImport()
    {
        InputVideo.onClick.RemoveListener(OnInputVideoBtnClick);
        InputCancel.onClick.RemoveListener(OnInputCancelBtnClick);
		ImporAll.onClick.RemoveListener (OnImporAllBtnClick);
    }

    void OnImporAllBtnClick()
    {
        // Toggles selection. An empty list counts as fully selected, so it takes the reset branch.
        if (List.IsSelectAll())
        {
            List.ResetSelectList();
        }
        else
        {
            List.SelectAll();
        }
    }

    private void EnableNormal()
    {
        NormalInputBtn.onClick.AddListener(OnInputButtonStart);
        NormalEditorBtn.onClick.AddListener(OnNormalEditorBtnClick);
    }
    private void DisableNormal()
    {
        NormalInputBtn.onClick.RemoveListener(OnInputButtonStart);
        NormalEditorBtn.onClick.RemoveListener(OnNormalEditorBtnClick);
    }

    private void EnterLocal()
    {
        SDKUtil.Instance.GetInputVideoInfo((datas) =>
        {
            // No imported videos: the list is hidden, the empty prompt is shown and the slider is
            // cleared; the mode is left as it was.
            if (datas.Count == 0)
            {
                VideoInfo.SetActive(false);
                NoVideInput.SetActive(true);
                List.SetListData(datas);
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(0, 0, null, false));
            }
            else
            {
				VideoInfo.SetActive(true);
                NoVideInput.SetActive(false);
                // Returns to page 1 before the new data is rendered.
                List.Reset();
                List.SetListData(datas);
                // Already Normal after a cancelled import: ChangeStatu returns at once, so the list's
                // page and the slider follow the reloaded list here.
                if (m_statu == CurrentStatu.Normal) { this.List.ChangePage(this.currentPage); OnEnter(); }
                this.ChangeStatu(CurrentStatu.Normal);
            }
        });
    }

    private void SelectValueChange(int selected, int total)
    {
        // Example: 3 of 10 selected shows "全选 (3/10)"; once every item is selected the label
        // switches to the cancel text.
        if (m_currentSelectInfo != null &&  total != 0)
        {
            if (selected == total)
            {
                m_currentSelectInfo.text = "取消全选";
            }
            else
            {
                m_currentSelectInfo.text = String.Format("全选 ({0}/{1})", selected, total);
            }
        }

        // The import and delete buttons are toggled together; only the current mode's bar is
        // visible.
        if (selected > 0)
        {
            InputVideo.interactable = true;
            InputVideo.image.raycastTarget = true;

            EditorDeleteBtn.interactable = true;
            EditorDeleteBtn.image.raycastTarget = true;
        }
        else
        {
            InputVideo.interactable = false;
            InputVideo.image.raycastTarget = false;

            EditorDeleteBtn.interactable = false;
            EditorDeleteBtn.image.raycastTarget = false;
        }
	}

	private void ChangeStatu(CurrentStatu statu)
	{
		// Entering the current mode again does nothing, not even a slider refresh. m_statu starts
		// as null, so the first call always runs.
		if (m_statu == statu) {
			return;
		}

		this.m_statu = statu;

		this.VideoInfo.SetActive (true);

		if (statu == CurrentStatu.Importing)
		{
				// Broadcasts under the hash of "LocalStatu", the same keying
				// OneToMoreEventListener uses, with "selecting" or "normal" as the payload.
				NotificationCenter.GetInstance().PostNotification ("LocalStatu".GetHashCode (), "selecting");

				// While true, the static flag marks a selecting mode.
				LocalMediaPage.selectStatu = true;
				NormalStatus.SetActive (false);
				ImportStatus.SetActive (true);
				EditorStatus.SetActive (false);
				Title.text = "视频导入";    

				EnableImport ();
				DisableEditor ();
				DisableNormal ();
		}
		else if (statu == CurrentStatu.Editor)
		{
				NotificationCenter.GetInstance().PostNotification ("LocalStatu".GetHashCode (), "selecting");

				LocalMediaPage.selectStatu = true;
				NormalStatus.SetActive (false);
				ImportStatus.SetActive (false);
				EditorStatus.SetActive (true);
				Title.text = "本地管理";    

				EnableEditor ();
				DisableNormal ();
				DisableImport ();
		}
		else
		{

				// Normal mode moves the list back to the cached page.
				this.List.ChangePage (this.currentPage);
				NotificationCenter.GetInstance().PostNotification ("LocalStatu".GetHashCode (), "normal");

				LocalMediaPage.selectStatu = false;
				NormalStatus.SetActive (true);
				ImportStatus.SetActive (false);
				EditorStatus.SetActive (false);
				Title.text = "本地管理";    

				EnableNormal ();
				DisableImport ();
				DisableEditor ();
		}

		// The slider is rebuilt after every real mode change.
		NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData (this.List.TotalPage, this.currentPage, SetPageData, false));
    }

	/// <summary>
	/// Slider callback. Only Normal mode saves the page, so paging through the import or edit lists
	/// leaves the saved page alone.
	/// </summary>
	private void SetPageData(int page)
	{
		List.ChangePage (page);
		if (m_statu == CurrentStatu.Normal) {
			LocalDataCache.GetInstance.currentLocalPage = page;
		}
	}

    void OnInputButtonStart()
    {
        // Replaces the list with videos not yet imported, starting at page 1, and sets the
        // selection label before the mode switch.
        WData listData = SDKUtil.Instance.GetLocalNotInputVideo();
        NoVideInput.SetActive(false);
        List.Reset();
        List.SetListData(listData);

        m_currentSelectInfo = ImportSelectInfo;
        SelectValueChange(0, listData.Count);
        // Importing also re-shows VideoInfo, which the empty state hides.
        ChangeStatu(CurrentStatu.Importing);
    }

    void OnNormalEditorBtnClick()
    {
        m_currentSelectInfo = EditorSelectInfo;
        SelectValueChange(0, List.ListData.Count);
        ChangeStatu(CurrentStatu.Editor);
    }

    void OnInputVideoBtnClick()
    {
        // An empty selection is ignored. After SDKUtil finishes, EnterLocal reloads the list and,
        // when it has videos, returns to Normal.
        List<WData> selectList = List.GetSelectList();
        if (selectList.Count == 0)
        {
            return;
        }

        SDKUtil.Instance.InputVideo(selectList, (data =>
        {
            EnterLocal();
        }));
    }

    void OnInputCancelBtnClick()
    {
        // The mode changes first, so an empty reload still leaves the Normal mode; a reload with
        // videos then sets the page and slider for the imported list.
        ChangeStatu(CurrentStatu.Normal);
        EnterLocal();
    }

    void OnEditorDeleteBtnClick()
    {
        var deleteList = List.GetSelectList();
        if (deleteList.Count == 0)
        {
            return;
        }
        // Deletion runs only after confirmation, then reloads; cancelling does nothing.
        PayMediaWarningManager.Instance.ConfirmAndCancleShow(showType.deleteWarning, "确定要移除选中视频吗？", () =>
        {
            SDKUtil.Instance.DeleteVideo(deleteList, (data =>
            {
                EnterLocal();
            }));
        },
        () =>
        {
        });
    }

    void OnEditorCancelBtnClick()
    {
        // Leaves editing without reloading the data.
        ChangeStatu(CurrentStatu.Normal);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
