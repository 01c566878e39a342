/*
 * Keeps a set of child channel buttons in step with the football scene's camera slot. Clicking a
 * button switches the slot, and the selected sprite follows the slot-switch and refresh events.
 * currentTrigger holds the highlighted button and is set on the click, refresh and switch paths.
 * CameraMsg only holds a slot type, name and stream id.
 */
using System;

using DG.Tweening;

using SoccerVR;

using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
public class CameraMsg
{
    public string VisualBackgroundType;
    public string Name;
    public int VideoStreamID;
}

public class ViewPositionChoose : MonoBehaviour
{
    [SerializeField]
    private Sprite normarSprite;
    [SerializeField]
    private Sprite selectedSprite;

    ChannelTrigger[] triggers;
    ChannelTrigger currentTrigger;

    void Start()
    {
        // Passing true includes inactive children.
        triggers = gameObject.GetComponentsInChildren<ChannelTrigger>(true);
        SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);
        SceneManager.CurScene.Events.AddListener("on_refresh_slots",RefreshSlots);
        Init();
    }

    void Init()
    {
        VisualBackgroundType slot = SceneManager.CurScene.Get<FootballCameraSlot>().CurVisualBackground;

        for (int i = 0; i < triggers.Length; i++)
        {
            ChannelTrigger trigger = triggers[i];

            trigger.Init();
            trigger.ChangeStateSprite(normarSprite);
            trigger.clickEvent = ChannelTriggerEvent;
            // The button matching the current slot is clicked in code. This re-selects that slot
            // and highlights the button if none is highlighted yet.
            if (trigger.CameraSlot == slot)
            {
                ChannelTriggerEvent(trigger);
            }
        }
        
    }

    void RefreshSlots(object msg)
    {
        Init();
        if (currentTrigger != null)
        {
            currentTrigger.ChangeStateSprite(normarSprite);
        }
        VisualBackgroundType slot = SceneManager.CurScene.Get<FootballCameraSlot>().CurVisualBackground;
        ChannelTrigger trigger = Array.Find<ChannelTrigger>(triggers, (e) =>
        {
            return e.CameraSlot == slot;
        });
        if (trigger)
        {
            currentTrigger = trigger;
            currentTrigger.ChangeStateSprite(selectedSprite);
        }
    }

    void ChannelTriggerEvent(ChannelTrigger trigger)
    {
        SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(trigger.CameraSlot);
        // Only a click with no button highlighted sets the highlight here. Later highlight changes
        // are made in OnSwitch and RefreshSlots.
        if (!currentTrigger)
        {
            currentTrigger = trigger;
            currentTrigger.ChangeStateSprite(selectedSprite);
        }
    }

    void OnSwitch(object msg)
    {
        // Ignores messages that are not Event_OnSwitchArgs with a current slot. Otherwise it
        // unhighlights the old button and highlights the one whose slot matches, so none shows as
        // selected if nothing matches.
        Event_OnSwitchArgs args = msg as Event_OnSwitchArgs;
        if (args == null || args.cur == null)
            return;
        if (currentTrigger != null)
        {
            currentTrigger.ChangeStateSprite(normarSprite);
        }
        ChannelTrigger cur = Array.Find<ChannelTrigger>(triggers, (e) =>
        {
            return e.CameraSlot == args.cur.VisualBackgroundType;
        });
        if (cur)
        {
            currentTrigger = cur;
            currentTrigger.ChangeStateSprite(selectedSprite);
        }
    }
}
}
