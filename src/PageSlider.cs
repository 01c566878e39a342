/*
 * Pages through content with left and right buttons and a "current/max" label. Setting the current
 * page updates the buttons' raycast targets immediately and their interactable state through a 0.2
 * s Invoke. Clicks step within 1..max and report the new page through onChangePageNumEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class PageSlider : MonoBehaviour {

    //当前页显示文字
    public Text currentPageNumText;

    public Button leftBtn;

    public Button rightBtn;

    private int maxNum = 1 ;

    //记录当前页数
    private int mCurrentNum = 1;
    /// <summary>
    /// Example: with max 5, page 1 disables left, page 5 disables right, and page 3 enables both.
    /// </summary>
    private int currentNum
    {
        get
        {
            return mCurrentNum;
        }
        set
        {
            mCurrentNum = value;

            //如果当前页为1，则left设置为false
            if (value == 1)
            {
                this.leftBtn.GetComponent<Image>().raycastTarget = false;
                this.rightBtn.GetComponent<Image>().raycastTarget = true;
                Invoke("SetLeftBtnDisable", 0.2f);
            }
            else if (value == maxNum)
            {
                this.leftBtn.GetComponent<Image>().raycastTarget = true;
                this.rightBtn.GetComponent<Image>().raycastTarget = false;
                Invoke("SetRightBtnDisable", 0.2f);
            }
            else
            {
                this.leftBtn.GetComponent<Image>().raycastTarget = true;
                this.rightBtn.GetComponent<Image>().raycastTarget = true;
                Invoke("SetAllBtnAble", 0.2f);
            }
            // Label reads current over maximum, for example "2/5".
            currentPageNumText.text = currentNum.ToString() + "/" + maxNum;


        }
    }

    private void SetLeftBtnDisable()
    {
        leftBtn.interactable = false;
        rightBtn.interactable = true;
    }

    private void SetRightBtnDisable()
    {
        leftBtn.interactable = true;
        rightBtn.interactable = false;
    }

    private void SetAllBtnAble()
    {
        leftBtn.interactable = true;
        rightBtn.interactable = true;
    }

    /// <summary>
    /// Negative values are ignored. Setting the maximum does not refresh the buttons or the label,
    /// so it must come before CurretnValue.
    /// </summary>
    public int maxPageNum
    {
        get
        {
            return maxNum;
        }
        set
        {
            if(value >= 0)
            {
                maxNum = value;
            }
        }
    }
    public int CurretnValue
    {
        get { return mCurrentNum; }
        set {
            currentNum = value;
        }
    }

    //切换向前一页
    public void OnClickLeftBtn()
    {
        // On page 1 nothing changes and no event fires.
        if (this.currentNum > 1)
        {
            this.currentNum -= 1;

            if (onChangePageNumEvent != null)
            {
                onChangePageNumEvent(currentNum);
            }
        }
    }

    //切换向后一页
    public void OnClickRightBtn()
    {
        // On the last page nothing changes and no event fires.
        if (this.currentNum < maxNum)
        {
            this.currentNum += 1;

            if (onChangePageNumEvent != null)
            {
                onChangePageNumEvent(currentNum);
            }
        }
    }

    //上下页切换事件
    public System.Action<int> onChangePageNumEvent;
}
