/*
 * Lists players for one team at a time and shows details for the row under the pointer. Start
 * hooks every PlayerInfoHandler below this window. When a row is entered, it is highlighted, the
 * others are dimmed, and the detail window is filled and slid in. Leaving the whole window resets
 * all rows and hides the detail window. Window messages pick the host or visitor team group, and a
 * slot switch reapplies this window's layout config.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SoccerVR;

public class PlayerInfoWindow : UIWindow, IPointerExitHandler
{

    PlayerInfoHandler[] texthandlers;
    PlayerInfoHandler currentHandler;
    [SerializeField]
    PlayerDetailWindow detailWindow;

    [SerializeField]
    GameObject team_1;
    [SerializeField]
    GameObject team_2;

    private string windowName = "PlayerInfoWindow";

	// Use this for initialization
    void Start()
    {
        // Passing true includes inactive children, so rows in the hidden team group are hooked as
        // well.
        texthandlers = gameObject.GetComponentsInChildren<PlayerInfoHandler>(true);
	    for (int i = 0; i < texthandlers.Length; i++)
        {
            texthandlers[i].enterAction = TextHandlerEnterAction;
        }
    }

    void TextHandlerEnterAction(PlayerInfoHandler handler)
    {
        currentHandler = handler;
        currentHandler.SetState(PlayerInfoHandler.HandlerState.Select);
        for (int i = 0; i < texthandlers.Length; i++)
        {
            if (handler != texthandlers[i])
            {
                texthandlers[i].SetState(PlayerInfoHandler.HandlerState.unSelect);
            }
        }
        detailWindow.SetCursorPosition(currentHandler.transform);
        // The indices come from object names. A parent named "Players-2" gives team "2", and a row
        // named "Player-5" gives player "5", so renaming these objects changes the data path.
        detailWindow.SetIndex(currentHandler.transform.parent.name.Replace("Players-", string.Empty), currentHandler.transform.name.Replace("Player-", string.Empty));
        detailWindow.Show();
        
    }

    void TextHandlerExitAction(PlayerInfoHandler handler)
    {
        for (int i = 0; i < texthandlers.Length; i++)
        {
            texthandlers[i].SetState(PlayerInfoHandler.HandlerState.None);
        }
        currentHandler = null;
        detailWindow.Hide();
    }

    protected override void OnHide()
    {
        
    }

    protected override void OnShow()
    {
        
    }

    public override void ReceiveMessage(int msg, object param)
    {
        base.ReceiveMessage(msg, param);
        if (msg == (int)WindowMsgDef.PlayerListHost) 
        {
            team_1.SetActive(true);
            team_2.SetActive(false);
        }
        else if(msg == (int)WindowMsgDef.PlayerListVistitor)
        {
            team_1.SetActive(false);
            team_2.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Only the window's own pointer exit resets the rows. Moving from one row to another keeps
        // the highlight and just passes it along through TextHandlerEnterAction.
        TextHandlerExitAction(null);
    }
    public override void Create()
    {
        SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);
    }
    void OnSwitch(object msg)
    {
        // The window is shown before the argument check, so it appears even when no slot config
        // can be applied.
        Show();
        var args = msg as Event_OnSwitchArgs;
        if (args == null || args.cur == null)
        { 
            return ;
        }
        var windowConfig = NavigationWindow.GetWindowConfigBySlot(scene, args.cur.VisualBackgroundType, windowName);
        AppliedFrom(windowConfig);
    }

}
