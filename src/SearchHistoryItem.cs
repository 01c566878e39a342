/*
 * One search-history entry. Setting mData stores the full word, shows a label cut to ten
 * characters and may make the item taller. When the toggle value turns on, OnValueChange passes
 * the word to onTrigger. Pointer hover highlights the label, and pointer exit restores the look
 * that matches toggleIsOn.
 */
using RallaLia;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SearchHistoryItem :MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    //历史搜索的内容
    private string  historyWords=string.Empty;
    //搜索的内容
    public Text channelName;
    //委托搜索结果
    public Action<string> onTrigger;
    //起始字体大小
    int primeFontSize;
    //当前是否被选中
    bool toggleIsOn = false;

    private RectTransform m_SelfTrans;
    //获取渲染数据
    public string mData
    {
        get
        {
          return  historyWords;
        }
        set
        {
            historyWords = value;
            // A 12-character word shows as its first 10 characters plus "...", while mData still
            // holds all 12.
            channelName.text =LimitKeyWords(historyWords);
            ChangeSize();
        }
    }
    /// <summary>
    /// 关键词字数限制
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string LimitKeyWords(string words)
    {
        string tmpWord = words;
        if (tmpWord.Length > 10)
        {
            tmpWord = tmpWord.Substring(0, 10) + "...";
        }
        return tmpWord;
    }
    void Awake()
    {
        primeFontSize = channelName.fontSize;
        m_SelfTrans = GetComponent<RectTransform>();
        SetTextStatus(toggleIsOn);
    }

    void ChangeSize()
    {
        if (historyWords.Length > 6)
        {
            // Words over six characters add one font size to the height: with a font size of 20, a
            // height of 80 becomes 100.
            m_SelfTrans.sizeDelta = new Vector2(m_SelfTrans.sizeDelta.x, m_SelfTrans.sizeDelta.y + channelName.fontSize);
        }
    }

    public void OnValueChange(bool isOn)
    {
        if (isOn)
        {
            if (onTrigger != null)
            {
                // The callback receives the full word, not the shortened label.
                onTrigger(mData);
            }
        }
        toggleIsOn = isOn;
        SetTextStatus(toggleIsOn);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        SetTextStatus(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SetTextStatus(toggleIsOn);
    }

    private void SetTextStatus(bool isOn)
    {
        if (isOn)
        {
            channelName.color = Color.white;
            // The highlight is white text two points larger than the starting size; the normal
            // state is that size at 60% opacity.
            channelName.fontSize = primeFontSize + 2;
        }else
        {
            channelName.fontSize = primeFontSize;
            channelName.color = new Color(1, 1, 1, 0.6f);
        }
    }

}
