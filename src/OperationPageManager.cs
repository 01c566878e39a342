/*
 * Shows three guide images in a horizontal strip and pages through them with buttons or left and
 * right swipes. OnLastPage and OnNextPage keep pageIndex within 1 to TexCount and start a
 * coroutine. After a short delay, that coroutine refreshes the page label, image scales and button
 * states from pageIndex and tweens the strip to the page's offset from its start position. The
 * shared moving flag lets only the first pending coroutine run the tween. Lifecycle hooks toggle
 * this page's tab through notifications.
 */
using System.Collections;
using System.Collections.Generic;
using CustomEvent;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UI;

public class OperationPageManager : UITransitionView, CustomEvent.ISlideHandler {
  public ScrollRect currentScrollRect;
  public List<RawImage> texList;
  public List<RawImage> NibirutexList;

  public HorizontalLayoutGroup GridContent;
  protected static int TexCount = 3; // 3张攻略图
  /// <summary>
  /// Set by each page step and cleared by the first coroutine that tweens, so several quick steps
  /// produce one tween to the latest page.
  /// </summary>
  protected bool moving;

  public Button last_btn;
  public Button next_btn;


  public Text Page_text;
  public int move_width = 1338; //相机没有动作时为1338偏移量!!!
  protected int pageIndex = 1;
  private float contentStartX;

  public override void Start() { //第一次进入时的初始化
    // Captured once so that every tween target is measured from the original strip position.
    contentStartX = GridContent.gameObject.transform.localPosition.x;

    for (int i = 0; i < texList.Count; i++) {
      texList[i].gameObject.SetActive(true);
    }

    // Only the texList images are shown; the NibirutexList images are kept hidden.
    for (int i = 0; i < NibirutexList.Count; i++) {
      NibirutexList[i].gameObject.SetActive(false);
    }

    CheckBtnstatus();
  }

  public override void OnEnter(BaseContext context) {
    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.ACTIVE_OPERATION_TOGGLE, true);
    base.OnEnter(context);
  }

  public override void OnExit(BaseContext context) {
    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.ACTIVE_OPERATION_TOGGLE, false);
    base.OnExit(context);
  }

  public override void OnResume(BaseContext context) {
    base.OnResume(context);
    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.ACTIVE_OPERATION_TOGGLE, true);
  }

  public override void OnPause(BaseContext context) {
    base.OnPause(context);
    NotificationCenter.GetInstance().PostNotification(
        NotificationDefine.ACTIVE_OPERATION_TOGGLE, false);
  }

  public void Onback() { ContextManager.Instance.PopView(); }

  public void OnLastPage() {
    // Steps are kept within 1 to TexCount; going back from page 1 leaves the page as it is and
    // starts no coroutine.
    if (pageIndex > 1) {
      pageIndex--;
      moving = true;

      StartCoroutine(ScrollContentSpeedChange(move_width));
    }
    else {
      pageIndex = 1;
    }
  }

  public void OnNextPage() {
    if (pageIndex < TexCount) {
      pageIndex++;
      moving = true;

      StartCoroutine(ScrollContentSpeedChange(move_width * -1));
    }
    else {
      pageIndex = TexCount;
    }
  }

  IEnumerator ScrollContentSpeedChange(int move) {
    // The 0.1 s delay lets several presses or swipes land before the target is read. For example,
    // two next presses inside it take pageIndex from 1 to 3; the first coroutine tweens straight
    // to contentStartX - 2676, and the second finds moving false and only refreshes the buttons.
    yield return new WaitForSeconds(0.1f);
    CheckBtnstatus();
    if (moving) {
      Vector3 vec = GridContent.gameObject.transform.localPosition;
      // The target is worked out from the page index and the start position, so an earlier tween
      // still running does not shift it. Example: 0 → -1338 → -2676.
      vec.x = contentStartX - (pageIndex - 1) * move_width;
      // DOTween drives localPosition through this getter and setter pair over 0.3 s; the coroutine
      // does not wait for the tween to finish.
      var tweener = DOTween.To(() => {
                                 return GridContent.gameObject.transform.localPosition;
                               },
                               x => { GridContent.gameObject.transform.localPosition = x; }, vec,
                               0.3f);
      moving = false;
      yield return null;
    }
  }

  private void CheckBtnstatus() { //防止多个协程带来的重复设置!!!
    Page_text.text = pageIndex.ToString();
    SetContentSize(texList);
    // Page 1 is checked first: the back button turns grey and ignores raycasts. On the last page
    // the next button does the same, and on any page in between both buttons are active.
    if (pageIndex == 1) {
      last_btn.GetComponent<Image>().color = Color.grey;
      next_btn.GetComponent<Image>().color = Color.white;
      last_btn.GetComponent<Image>().raycastTarget = false;
      next_btn.GetComponent<Image>().raycastTarget = true;
    }
    else if (pageIndex == TexCount) {
      next_btn.GetComponent<Image>().color = Color.grey;
      next_btn.GetComponent<Image>().raycastTarget = false;
      last_btn.GetComponent<Image>().color = Color.white;
      last_btn.GetComponent<Image>().raycastTarget = true;
    }
    else {
      next_btn.GetComponent<Image>().color = Color.white;
      last_btn.GetComponent<Image>().color = Color.white;
      next_btn.GetComponent<Image>().raycastTarget = true;
      last_btn.GetComponent<Image>().raycastTarget = true;
    }
  }

  private void SetContentSize(List<RawImage> list) {
    // pageIndex counts from 1 and list indexes from 0, so on page 2 image 1 is full size and the
    // others are squashed to 0.9 height.
    var currentVisiableIndex = pageIndex - 1;
    for (var i = 0; i < list.Count; i++) {
      if (i == currentVisiableIndex) {
        list[i].gameObject.transform.localScale = new Vector3(1, 1f, 1);
      }
      else {
        list[i].gameObject.transform.localScale = new Vector3(1, 0.9f, 1);
      }
    }
  }

  public void OnSlide(AxisEventData eventData) {
    // A left swipe goes back a page and a right swipe goes forward; other directions do nothing.
    if (eventData.moveDir == MoveDirection.Left) {
      this.OnLastPage();
    }
    else if (eventData.moveDir == MoveDirection.Right) {
      this.OnNextPage();
    }
  }
}
