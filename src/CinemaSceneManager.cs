/*
 * Shows a paged grid of cinema scenes fetched over HTTP. OnEnable requests the list, and the
 * callback parses each entry of data.sceneList into SceneData, sorts by orderIndex descending and
 * calls InitData. InitData works out the page count, and ShowScenePic fills six slots per page,
 * where slot 0 on the first page is a fixed IMAX entry using a local texture. ClickLeft and
 * ClickRight move between pages and redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using System.Collections.Generic;
using System.Linq;
using RallaLia;
using Mivetix.Seldador;
using LitJson;
public class CinemaSceneManager : MonoBehaviour
{


    public static string URL;
    public Text PageNumText;

    /// <summary>
    /// Index of the last page, zero-based, not the number of pages; CurrentPageCount runs from 0 to
    /// this value.
    /// </summary>
    private int AllPageCount = 0;
    private int CurrentPageCount = 0;

    private List<SceneData> CinemaSceneList = new List<SceneData>();                
    public RawImage IMAXTexture;

    public GameObject BottomRoot;

    public Button LeftButton;
    public Button RightButton;

    public MovieSceneButtonEvent[] ContentGame = new MovieSceneButtonEvent[6];
    /// <summary>
    /// Maps display names to space modes; only the IMAX entry is read in this class.
    /// </summary>
    private Dictionary<string, SpaceMode> mScenemap = new Dictionary<string, SpaceMode>();
    private string jsondataStr;

    void Awake()
    {
        mScenemap.Add("IMax影院", SpaceMode.SM_IMAX);
        mScenemap.Add("户外影院", SpaceMode.SM_OUTDOOR);
        mScenemap.Add("家庭影院", SpaceMode.SM_HOME);
        mScenemap.Add("教堂影院", SpaceMode.SM_CHURCH);
        mScenemap.Add("泳池影院", SpaceMode.SM_SWIMMINGPOOL);
        mScenemap.Add("画廊影院", SpaceMode.SM_GALLEY);
        mScenemap.Add("地铁影院", SpaceMode.SM_SUBWAY);
        // The pager bar starts hidden and is shown by InitData only when the list has more than
        // five scenes.
        BottomRoot.SetActive(false);
    }

    void Start()
    {

        // Hides all slots so nothing shows before the scene list arrives.
        HideAllGameObject();
    }

    /// <summary>
    /// The first page holds the IMAX entry plus list items 0..4, and each later page p holds six
    /// items starting at 6p-1. AllPageCount is therefore 0 for up to five items and 1 + (Count - 6)
    /// / 6 beyond that; e.g. 12 items give 2, meaning pages 0..4, 5..10 and 11.
    /// </summary>
    private void InitData()
    {
        CurrentPageCount = 0;
        AllPageCount = 0;

        if (CinemaSceneList.Count <= 5)
        {
            AllPageCount = 0;
        }
        else
        {
            AllPageCount = 1 + (CinemaSceneList.Count - 6) / 6;
        }

        if (CinemaSceneList.Count > 5)
        {
            BottomRoot.SetActive(true);
        }
        else
        {
            BottomRoot.SetActive(false);
        }

        ShowScenePic();
    }

    //隐藏界面
    private void HideAllGameObject()
    {
        for (int i = 0; i < ContentGame.Length; i++)
        {
            ContentGame[i].gameObject.SetActive(false);
        }
    }

    private void UpdatePicData(MovieSceneButtonEvent Obj, SceneData sceneData)
    {
        // Slots without TxtLoadSize assigned keep their previous content but are still shown by
        // the callers.
        if (null != Obj.TxtLoadSize) {
            Obj.InitData(sceneData);
        }
    }

    /// <summary>
    /// Fills a slot with the built-in IMAX scene instead of list data, hiding LoadImageRoot and
    /// LoadTextRoot.
    /// </summary>
    private void ShowFirstOne(MovieSceneButtonEvent Obj)
    {
        Obj.TxtSceneName.text = "IMax影院";
        Obj.space = SpaceMode.SM_IMAX;
        Obj.space = mScenemap["IMax影院"];
        Obj.LoadImageRoot.SetActive(false);
        Obj.LoadTextRoot.SetActive(false);
        Obj.mRawImage.texture = IMAXTexture.texture;
        Obj.UpdateText();
    }

    void OnEnable()
    {
        // jsondataStr acts as the fetched flag: it is set from the response's data, so a response
        // without data leaves it null and the next enable requests again. Parsed entries are
        // appended to CinemaSceneList, and null entries in sceneList are skipped.
        if (string.IsNullOrEmpty(jsondataStr)) {
            SmurfsHttpInterface.Instance.GetSceneListDetailData("20170928105200676416c7ff07675489", (JsonData js) => {
                JsonData data = js["data"];
                jsondataStr = data != null ? data.ToJson() : null;
                if (data != null) {
                    JsonData sceneLists = data["sceneList"];
                    for (int i = 0; i < sceneLists.Count; i++) {
                        if (sceneLists[i] != null) {
                            SceneData sceneData = new SceneData();
                            sceneData.ParseJson(sceneLists[i]);
                            CinemaSceneList.Add(sceneData);
                        }
                    }
                }
                CinemaSceneList.Sort(SortList);
                InitData();
            }, null);
        }
        
    }

    public void ShowScenePic()
    {
        HideAllGameObject();
        // Page p > 0 maps list index i to slot i - 6p + 1, so indices 6p-1..6p+4 fill slots 0..5.
        // The last page stops at the list end; e.g. with 8 items, page 1 shows indices 5..7 in
        // slots 0..2.
        if (CurrentPageCount > 0)
        {
            if (CurrentPageCount < AllPageCount)
            {
                for (int i = (CurrentPageCount) * 6 - 1; i < (CurrentPageCount) * 6 + 5; i++)
                {
                    UpdatePicData(ContentGame[i - (CurrentPageCount) * 6 + 1], CinemaSceneList[i]);
                    ContentGame[i - (CurrentPageCount) * 6 + 1].gameObject.SetActive(true);
                }
            }
            else
            {
                int end = (CurrentPageCount) * 6 + 5 >= CinemaSceneList.Count ? CinemaSceneList.Count : (CurrentPageCount) * 6 + 5;
                for (int i = (CurrentPageCount) * 6 - 1; i < end; i++)
                {
                    UpdatePicData(ContentGame[i - (CurrentPageCount) * 6 + 1], CinemaSceneList[i]);
                    ContentGame[i - (CurrentPageCount) * 6 + 1].gameObject.SetActive(true);
                }
            }
        }
        else if (CurrentPageCount == 0)
        {
            // Page 0 shows list items 0..4 in slots 1..5 after the IMAX slot, stopping early when
            // the list is shorter.
            ShowFirstOne(ContentGame[0]);
            ContentGame[0].gameObject.SetActive(true);
            if (CurrentPageCount < AllPageCount)
            {
                HandlePageShowData(CurrentPageCount * 6, CurrentPageCount * 6 + 5);
            }
            else
            {
                int end = (CurrentPageCount) * 6 + 5 >= CinemaSceneList.Count ? CinemaSceneList.Count : (CurrentPageCount) * 6 + 5;
                HandlePageShowData(CurrentPageCount * 6, end);
            }
        }
        // The label is one-based: page index 1 with AllPageCount 2 reads "2/3".
        PageNumText.text = (CurrentPageCount + 1).ToString() + "/" + (AllPageCount + 1).ToString();
        RightButton.interactable = true;
        LeftButton.interactable = true;
        RightButton.GetComponent<Image>().raycastTarget = true;
        LeftButton.GetComponent<Image>().raycastTarget = true;
        // With a single page only the right button is disabled because of the else; the pager bar
        // is hidden in that case anyway.
        if (CurrentPageCount == AllPageCount)
        {
            RightButton.interactable = false;
            RightButton.GetComponent<Image>().raycastTarget = false;
        }
        else if (CurrentPageCount == 0)
        {
            LeftButton.interactable = false;
            LeftButton.GetComponent<Image>().raycastTarget = false;
        }
    }
    /// <summary>
    /// Fills slots starting at 1, so it serves page 0, where slot 0 holds the IMAX entry; endIndex
    /// is exclusive.
    /// </summary>
    private void HandlePageShowData(int startIndex, int endIndex)
    {
        for (int i = startIndex; i < endIndex; i++)
        {
            UpdatePicData(ContentGame[i - startIndex + 1], CinemaSceneList[i]);
            ContentGame[i - startIndex + 1].gameObject.SetActive(true);
        }
    }

    public void ClickLeft()
    {
        if (CurrentPageCount - 1 >= 0)
        {
            CurrentPageCount--;
            ShowScenePic();
        }
    }

    public void ClickRight()
    {
        if (CurrentPageCount + 1 <= AllPageCount)
        {
            CurrentPageCount++;
            ShowScenePic();
        }
    }

    /// <summary>
    /// Orders by orderIndex descending. List.Sort is not stable, so scenes with equal orderIndex
    /// can come out in any order.
    /// </summary>
    private int SortList(SceneData first, SceneData last) {
        if (first.orderIndex > last.orderIndex) {
            return -1;
        }
        if (first.orderIndex < last.orderIndex) {
            return 1;
        }
        return 0;
    }
}
