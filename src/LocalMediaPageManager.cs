/*
 * Shows the locally stored media list as pages of up to nine tiles, using two prebuilt grids that
 * take turns: the grid rolling in receives the next page while the other rolls out. Awake builds
 * the tiles, subscribes to list results and thumbnail notices, and requests the first page. Each
 * list result reaches UpdateItems, which fills the grid picked by showSecondGrid, keeps an
 * id-to-tile map, and asks for thumbnails if a cover file is missing. SetPageData is handed to the
 * page slider; it sets pageIndex, requests that page and starts the roll. Lifecycle hooks toggle
 * this page's tab and either re-initialize the slider or clear it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia;

/// <summary>
/// 用作本地资源管理器
/// </summary>
public class LocalMediaPageManager : UITransitionView, CustomEvent.ISlideHandler {
  public GridLayoutGroup ItemViewContent_1;
  public GridLayoutGroup ItemViewContent_2;

  public GameObject localMediaItem_Prefab;
  public int pageIndex = 1;
  public int pageSize = 1;
  public int PageFirst = 1;
  public int Current_ItemNum;

  public GameObject NullItemTips; //空列表

  /// <summary>
  /// Maps a media id, parsed from the brief's Id, to the first tile that was filled with it; a
  /// later page that reuses that tile does not remove the entry.
  /// </summary>
  private Dictionary<int, LocalMediaItemManager> ItemMapping =
      new Dictionary<int, LocalMediaItemManager>();

  public List<GameObject> Items = new List<GameObject>();
  public List<GameObject> Items2 = new List<GameObject>();

  private bool listObserverRemoved;
  /// <summary>
  /// Set in SetPageData before a request goes out: true when the first grid was visible, so the
  /// incoming page is written into the second grid.
  /// </summary>
  private bool showSecondGrid;

  string localpath;

  void Awake() {
    // UpdateItems looks for cover images in this folder as LocalMedia plus the item Id plus .png.
    localpath = Path.Combine(VRApplication.PersistDataPath, "CoverFolder");

    CreateItems();

    // Thumbnail notices carry a string array whose second element is a media id; only the tile
    // mapped to that id reloads its thumbnail.
    NotificationCenter.GetInstance().AddObsever("LoadThumbNail".GetHashCode(), obj => {
      string[] data = (string[])obj;
      if (data != null && data.Length > 0) {
        foreach (int n in ItemMapping.Keys) {
          if (int.Parse(data[1]) == n) {
            ItemMapping[n].OnLoadThumbnail();
          }
        }
      }
    });
    // The observer is added before the first request, so the GetList result below reaches
    // HandleItems.
    DataManager.Instance.LocalMedia.Notifiter.AddObsever(NotificationDefine.LOCALMEDIA_LIST_SUCCESS,
                                                         HandleItems);
    DataManager.Instance.LocalMedia.GetTotalItemList();
    RequestItems();
  }


  public override void OnEnter(BaseContext context) {
    base.OnEnter(context);

    NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,
                                                      true);
  }

  public override void OnExit(BaseContext context) {
    base.OnExit(context);
    NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,
                                                      false);
  }

  /// <summary>
  /// Pausing resets the slider to zero pages with a null callback; OnResume re-initializes it with
  /// the stored pageSize, pageIndex and SetPageData.
  /// </summary>
  public override void OnPause(BaseContext context) {
    base.OnPause(context);
    NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,
                                                      false);

    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.INIT_PAGESLIDER_EVENT,
        new PageSliderInitData(0, 0, null));
  }

  public override void OnResume(BaseContext context) {
    base.OnResume(context);
    NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,
                                                      true);
    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.INIT_PAGESLIDER_EVENT,
        new PageSliderInitData(pageSize, pageIndex, SetPageData));
  }

  /// <summary>
  /// The list observer is removed on disable and added again in OnEnable when the object is
  /// enabled again.
  /// </summary>
  protected void OnEnable() {
    // Awake has already added the observer and the flag starts false, so the first OnEnable adds
    // nothing. The observer is added again only after an OnDisable, which avoids a duplicate
    // subscription.
    if (listObserverRemoved) {
      listObserverRemoved = false;
      DataManager.Instance.LocalMedia.Notifiter.AddObsever(
          NotificationDefine.LOCALMEDIA_LIST_SUCCESS, HandleItems);
    }
  }

  protected void OnDisable() {
    DataManager.Instance.LocalMedia.Notifiter.RemoveObsever(
        NotificationDefine.LOCALMEDIA_LIST_SUCCESS, HandleItems);
    listObserverRemoved = true;
  }

  protected void RequestItems() {
    // Only pageIndex selects the page; the result comes back through the LOCALMEDIA_LIST_SUCCESS
    // observer, not as a return value.
    DataManager.Instance.LocalMedia.GetList(string.Empty, pageIndex);
    Debug.Log("come in RequestItems ");
  }

  protected void HandleItems(object dataList) {
    UpdateItems(dataList);
  }

  protected void UpdateItems(object itemData) {
    var listContainer = (IVideoListContainer)itemData;
    var briefs = listContainer.GetBrieves();
    // Every result overwrites pageSize with its PagesCount, and both the slider setup below and
    // OnResume pass that value on.
    pageSize = listContainer.PagesCount;

    // The empty-list tip follows the current result only: zero briefs shows it, and any brief
    // hides it.
    if (briefs.Count < 1)
      NullItemTips.SetActive(true);
    else
      NullItemTips.SetActive(false);


    // Only page 1 results re-initialize the slider with the fresh page count, and they also switch
    // the second grid off.
    if (pageIndex == 1) {
      NotificationCenter.GetInstance().PostNotification(
          NotificationDefine.INIT_PAGESLIDER_EVENT,
          new PageSliderInitData(pageSize, pageIndex, SetPageData));
      ItemViewContent_2.gameObject.SetActive(false);
    }

    if (!Directory.Exists(localpath)) {
      Directory.CreateDirectory(localpath);
    }

    // Loops over every slot in Items, and indexes Items2 with the same i, since CreateItems fills
    // both lists together. Slot i shows brief i and slots past the end are hidden; for example 4
    // briefs fill slots 0 to 3 and hide slots 4 to 8.
    for (int i = 0; i < Items.Count; ++i) {
      if (showSecondGrid) {
        if (i < briefs.Count) {
          var vm = Items2[i].GetComponent<LocalMediaItemManager>();
          vm.gameObject.SetActive(true);
          var brief = briefs[i];
          vm.UpdateLocalVideo(brief);
          var thumbId = int.Parse(brief.Id);

          // An id already in the map keeps its earlier tile. Each Id must parse as an integer or
          // int.Parse throws.
          if (!ItemMapping.ContainsKey(thumbId)) {
            ItemMapping.Add(thumbId, vm);
          }
          vm.OnLoadThumbnail();
        }
        else {
          Items2[i].gameObject.SetActive(false);
        }
      }
      else {
        if (i < briefs.Count) {
          var vm = Items[i].GetComponent<LocalMediaItemManager>();
          vm.gameObject.SetActive(true);
          var brief = briefs[i];
          vm.UpdateLocalVideo(brief);
          var thumbId = int.Parse(brief.Id);

          if (!ItemMapping.ContainsKey(thumbId)) {
            ItemMapping.Add(thumbId, vm);
          }
          vm.OnLoadThumbnail();
        }
        else {
          Items[i].gameObject.SetActive(false);
        }
      }
    }

    //缺失的文件通过图片缓存调用，重新截取图片，添加到新的媒体库文件夹里面。
    foreach (int n in ItemMapping.Keys) {
      string path = Path.Combine(localpath, "LocalMedia" + ItemMapping[n].item.Id + ".png");
      if (!File.Exists(path)) {
        // One missing cover is enough: the retrieval is called once and the scan stops.
        PluginInterface.RetriveMediaThumbnail();
        break;
      }
    }
  }

  protected void CreateItems() {
    int count = 9;

    // Tiles are built only when the first grid does not already hold exactly nine children;
    // otherwise Items and Items2 keep whatever the Inspector gave them.
    var contentChildCount = ItemViewContent_1.GetComponent<GridLayoutGroup>().transform.childCount;
    if (count == 0 || contentChildCount != count) {
      Debug.Log("创建物体");
      for (int i = 0; i < count; i++) {
        // Each pass adds one tile to each grid, so both lists end with the same count.
        GameObject obj = UITools.AddChild(ItemViewContent_1.gameObject, localMediaItem_Prefab);
        GameObject obj1 = UITools.AddChild(ItemViewContent_2.gameObject, localMediaItem_Prefab);
        var vm = obj.GetComponent<LocalMediaItemManager>();
        var vm1 = obj1.GetComponent<LocalMediaItemManager>();
        vm.gameObject.SetActive(false);
        vm1.gameObject.SetActive(false);
        Items.Add(obj);
        Items2.Add(obj1);
      }

      // The second grid starts hidden so that only the first grid shows page 1.
      ItemViewContent_2.gameObject.SetActive(false);
    }
    Debug.Log("come in CreateItems ");
  }

  public void SetPageData(int index) { //由左侧pagelsider事件触发
    // Read before either grid rolls: if the first grid is visible now, the requested page is
    // written into the second grid, which is the one being shown.
    showSecondGrid = ItemViewContent_1.gameObject.activeSelf;
    // Moving forward hides the visible grid with RollLeft and shows the other with RollRight. For
    // example, going from page 2 to page 3 while grid 1 is visible hides grid 1 and shows grid 2.
    if (index > pageIndex) {
      pageIndex = index;
      this.RequestItems();
      if (ItemViewContent_1.gameObject.activeSelf) {
        ItemViewContent_1.GetComponent<UIDoubleRollController>()
                          .Hide(UIDoubleRollController.RollDirection.RollLeft);
        ItemViewContent_2.GetComponent<UIDoubleRollController>()
                          .Show(UIDoubleRollController.RollDirection.RollRight);
      }
      else {
        ItemViewContent_2.GetComponent<UIDoubleRollController>()
                          .Hide(UIDoubleRollController.RollDirection.RollLeft);
        ItemViewContent_1.GetComponent<UIDoubleRollController>()
                          .Show(UIDoubleRollController.RollDirection.RollRight);
      }
    }
    else {
      // Any index not greater than pageIndex, including the same page, takes this branch: the
      // hidden grid shows with RollLeft and the visible one hides with RollRight.
      pageIndex = index;
      this.RequestItems();
      if (ItemViewContent_1.gameObject.activeSelf) {
        ItemViewContent_2.GetComponent<UIDoubleRollController>()
                          .Show(UIDoubleRollController.RollDirection.RollLeft);
        ItemViewContent_1.GetComponent<UIDoubleRollController>()
                          .Hide(UIDoubleRollController.RollDirection.RollRight);
      }
      else {
        ItemViewContent_1.GetComponent<UIDoubleRollController>()
                          .Show(UIDoubleRollController.RollDirection.RollLeft);
        ItemViewContent_2.GetComponent<UIDoubleRollController>()
                          .Hide(UIDoubleRollController.RollDirection.RollRight);
      }
    }
  }

  public void OnBack() { ContextManager.Instance.PopView(); }

  public void OnSlide(AxisEventData eventData) {
    // Only left and right swipes are forwarded to the page slider as notices; up, down and none
    // are ignored.
    if (eventData.moveDir == MoveDirection.Left) {
      NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_Left_EVENT,
                                                        null);
    }
    else if (eventData.moveDir == MoveDirection.Right) {
      NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_RIGHT_EVENT,
                                                        null);
    }
  }
}
