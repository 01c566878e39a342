/*
 * Sets volume or brightness as a level picked from a row of step images, reading and writing the
 * value through the native plugin. A window message chooses the setting and loads its current
 * level. Hovering a step previews levels up to that step, leaving restores the current level, and
 * clicking commits the step's index. Brightness is read once at Start and cached, while volume is
 * read again on each selection and whenever the native side reports a volume change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SoccerVR;

public class SettingWindow : UIWindow {
    public enum SettingType
    {
        Volume,
        Brightness,
    }
    [HideInInspector]
    SettingType curType;
    private string windowName = "SettingWindow";

    [SerializeField]
    Text valueText;
    [SerializeField]
    List<SettingPercentImage> percentImages = new List<SettingPercentImage>();

    int brightness;
    int currentPercent;

    void Awake() {
        foreach (var pi in percentImages)
        {
            pi.enterAction = PercentEnterAction;
            pi.exitAction = PercentExitAction;
            pi.clickAction = PercentClickAction;
        }
    }

    void Start()
    {
        PluginManager.Plugin.GetBrightnessPercent(ref brightness);
    }

    public void SetCurSettingType(SettingType type)
    {
        this.curType = type;
        // For volume, the plugin call decides success. For brightness, currentPercent is copied
        // from the cached value and the comparison always holds, so only a volume read can reach
        // the failure branch.
        if (!(type != SettingType.Brightness ? PluginManager.Plugin.GetCurrentVolumePercent(ref currentPercent) : ((currentPercent = brightness) == brightness)))
        {
            string message = type != SettingType.Brightness ? "获取音量失败" : "获取亮度失败";
            Debug.Log(message);
            return;
        }
        // Levels count in tens, so level 3 shows "30%".
        valueText.text = string.Format("{0}%", currentPercent * 10);
        UpdateView();
    }

    void UpdateView()
    {
        for (int i = 0; i < percentImages.Count; i++)
        {
            // Steps 0 through currentPercent inclusive are selected, so level 3 lights the first
            // four images.
            if (currentPercent >= i)
            {
                percentImages[i].SetState(SettingPercentImage.ImageState.Selected);
            }
            else 
            {
                percentImages[i].SetState(SettingPercentImage.ImageState.UnSelected);
            }
        }
    }

    void PercentEnterAction(GameObject o)
    {

        for (int i = 0; i < percentImages.Count; i++)
        {
            // This relies on the step images being siblings in the same order as percentImages, so
            // that the sibling index matches the list index.
            if (i <= o.transform.GetSiblingIndex())
            {
                percentImages[i].SetTransitionEnable(true);
            }
            else
            {
                percentImages[i].SetTransitionEnable(false);
                percentImages[i].SetState(SettingPercentImage.ImageState.UnSelected);
            }
        }
    }

    void PercentExitAction(GameObject o)
    {
        for (int i = 0; i < percentImages.Count; i++)
        {
             percentImages[i].SetTransitionEnable(false);
             if (i <= currentPercent)
             {
                 percentImages[i].SetState(SettingPercentImage.ImageState.Selected);
             }
             else 
             {
                 percentImages[i].SetState(SettingPercentImage.ImageState.UnSelected);
             } 
        }
    }

    void PercentClickAction(GameObject o)
    {
        
        // The sibling index becomes the new level. For example, the fifth step gives 4, which is
        // shown as "40%" and sent to the plugin.
        currentPercent = o.transform.GetSiblingIndex();
        valueText.text = string.Format("{0}%", currentPercent * 10);
        if (curType == SettingType.Brightness)
        {
            // The value is cached so the next brightness selection shows the new level without
            // asking the plugin.
            brightness = currentPercent;
            PluginManager.Plugin.SetScreenBrightness(currentPercent);
        }
        else
        {
            PluginManager.Plugin.SetCurrentVolume(currentPercent);
        }
    }

    public override void ReceiveMessage(int msg, object param)
    {
        base.ReceiveMessage(msg, param);
        if (msg == (int)WindowMsgDef.SettingBrightness) 
        {
            SetCurSettingType(SettingType.Brightness);
        }
        else if (msg == (int)WindowMsgDef.SettingVolume) 
        {
            SetCurSettingType(SettingType.Volume);
        }
    }

    void ReceiveNativeMessage(string msg)
    {
        // Native volume changes are picked up only while the volume setting is the current one.
        if (msg == "volume" && curType == SettingType.Volume)
        {
            SetCurSettingType(curType);
        }
    }

    protected override void OnHide()
    {
        
    }

    protected override void OnShow()
    {
        // Removed first, so repeated shows keep one listener.
        SoccerVR.PluginManager.Dispather.RemoveListner("SettingWindow_ReceiveNativeMessage", ReceiveNativeMessage);
        SoccerVR.PluginManager.Dispather.AddListener("SettingWindow_ReceiveNativeMessage", ReceiveNativeMessage);
        SetCurSettingType(curType);
    }

    void OnDestroy()
    {
        SoccerVR.PluginManager.Dispather.RemoveListner("SettingWindow_ReceiveNativeMessage", ReceiveNativeMessage);
    }

    public override void Create()
    {
        SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);
    }

    void OnSwitch(object msg)
    {
        Show();
        var args = msg as Event_OnSwitchArgs;
        if (args == null || args.cur == null)
        {
            return;
        }
        var windowConfig = NavigationWindow.GetWindowConfigBySlot(scene, args.cur.VisualBackgroundType, windowName);
        AppliedFrom(windowConfig);
    }
	
	
}
