/*
 * Provides the button bar for selection mode. Each of the three buttons raises its Action only
 * when a handler is assigned. It also offers setters for the counter label and for the confirm
 * button's state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class SelectWithDelete : MonoBehaviour {

    public Text SelectText;
    public Button ConfirmButton;
    public Button ChannelButton;

    public Button SelectAllButton;

    public Action ConfirmClick;
    public Action ChannelClick;
    public Action SelectAllClick;

    public void Awake()
    {
        ConfirmButton.onClick.AddListener(Confirm);
        ChannelButton.onClick.AddListener(Channel);
        SelectAllButton.onClick.AddListener(OnSelectAllClick);
    }

    void Confirm()
    {
        if(ConfirmClick!=null)
            ConfirmClick();
    }

    void Channel()
    {
        if (ChannelClick != null)
            ChannelClick();
    }

    /// <summary>
    /// Turning off raycastTarget as well makes the disabled button's image stop catching pointer
    /// events.
    /// </summary>
    public void EnableConfirmBtn(bool confirm)
    {
        ConfirmButton.interactable = confirm;
        ConfirmButton.image.raycastTarget = confirm;
    }


    public void EnableAllBtn(bool show)
    {
        ConfirmButton.interactable = show;
        ConfirmButton.image.raycastTarget = show;
    }

    void OnSelectAllClick()
    {
        if (SelectAllClick != null)
            SelectAllClick();
    }

    public void SetSelectText(string txt)
    {
        SelectText.text = txt;
    }

}
