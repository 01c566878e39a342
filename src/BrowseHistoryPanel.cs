/*
 * Shows browse-history list data and turns left or right slide input into page-slider
 * notifications through the notification center; other move directions, such as up or down, post
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CustomEvent;
/// <summary>
/// 显示浏览记录的面板
/// </summary>
public class BrowseHistoryPanel : ListDataDoubleRollPanel,ISlideHandler
{
    #region ISlideHandler [tiaozhuan event]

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
    #endregion
}
