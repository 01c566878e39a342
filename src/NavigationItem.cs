/*
 * A toggle item showing a channel name; turning it on passes its data to onTrigger, and selection
 * or hover enlarges and brightens the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
public class NavigationItem : BaseDataItem, IPointerEnterHandler, IPointerExitHandler
{
    public Text channelName;
    public Action<OneLevelChannelData> onTrigger;
    private int primeFontSize;
    private bool toggleIsOn = false;

    private OneLevelChannelData mData;
    public override WData data
    {

        get
        {
            return mData;
        }

        set
        {
            // The cast yields null for any other data type, which leaves the label text as it was.
            mData = value as OneLevelChannelData;
            if (mData != null)
            {
                channelName.text = mData.channelName;
            }
        }
    }

    //初始化获取原始字体大小
    void Awake()
    {
        // Captured once, so the enlarged size stays base plus two however often the state flips.
        primeFontSize = channelName.fontSize;
        // The bar turns its first toggle on in code, which must reach OnValueChange.
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChange);
    }

    public void OnValueChange(bool isOn)
    {
        // Only turning on fires onTrigger; turning off just dims the label.
        if (isOn && onTrigger != null)
            onTrigger(mData);

        //字体变大
        toggleIsOn = isOn;
        SetTextStatus(toggleIsOn);
    }

    //字体变大
    public void OnPointerEnter(PointerEventData eventData)
    {
        SetTextStatus(true);
    }

    //字体恢复
    public void OnPointerExit(PointerEventData eventData)
    {
        // Falls back to the selection state, so a selected item stays enlarged after the pointer
        // leaves.
        SetTextStatus(toggleIsOn);
    }

    //设置text状态,是否为放大状态
    private void SetTextStatus(bool isOn)
    {
        if (isOn)
        {
            channelName.color = Color.white;
            channelName.fontSize = primeFontSize + 2;
        }
        else
        {
            channelName.fontSize = primeFontSize;
            channelName.color = new Color(1, 1, 1, 0.6f);
        }
    }
}
