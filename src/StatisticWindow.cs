/*
 * Shows team statistics on one of two pages, host or visitor, chosen by window message. On each
 * slot switch, it shows itself and applies the window layout config for the new slot.
 */
using UnityEngine;
using UnityEngine.UI;
using SoccerVR;

public class StatisticWindow : UIWindow {

    [SerializeField]
    GameObject page_1;
    [SerializeField]
    GameObject page_2;

    private string windowName = "StatisticWindow";

    protected override void OnHide()
    {
        
    }

    protected override void OnShow()
    {
        
    }
    public override void Create()
    {
        SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);
    }
    public override void ReceiveMessage(int msg, object param)
    {
        // Messages other than the two statistics messages leave both pages as they are.
        if (msg == (int)WindowMsgDef.TeamStatisticsHost) 
        {
            page_1.SetActive(true);
            page_2.SetActive(false);
        }
        else if(msg == (int)WindowMsgDef.TeamStatisticsVisitor)
        {
            page_1.SetActive(false);
            page_2.SetActive(true);
        }
    }
    void OnSwitch(object msg)
    {
        Show();
        var args = msg as Event_OnSwitchArgs;
        // Without a valid slot, the window is still shown but keeps its current layout.
        if (args == null || args.cur == null)
        {
            return;
        }
        var windowConfig = NavigationWindow.GetWindowConfigBySlot(scene, args.cur.VisualBackgroundType, windowName);
        AppliedFrom(windowConfig);
    }

}
