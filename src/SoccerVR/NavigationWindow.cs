/*
 * Carries match selection data and drives a navigation window that switches between its navigation
 * and exit panels on two message ids. Create subscribes OnSwitch to the scene's slot-switch event;
 * OnSwitch shows the window, looks up the style for the new camera slot and applies it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace SoccerVR
{
public class MatchInfo
{
    /// <summary>
    /// A call with two arguments picks this overload, which leaves DefaultSlot at the enum's
    /// default value rather than Public, and progress at 0.
    /// </summary>
    public MatchInfo(int matchId, bool isReview)
    {
        MatchID = matchId.ToString();
        IsReview = isReview;
    }
    public MatchInfo(int matchId, bool isReview, VisualBackgroundType defaultSlot = VisualBackgroundType.Public, int progress = 0)
    {
        MatchID = matchId.ToString();
        IsReview = isReview;
        DefaultSlot = defaultSlot;
        this.progress = progress;
    }

    public VisualBackgroundType DefaultSlot;

    public string MatchID { get; protected set; }    
    public bool IsReview { get; protected set; }
    public int progress;
}

public class NavigationWindow : UIWindow
{
    #region Field

    //Game Object
    [SerializeField]
    private GameObject navigation;
    [SerializeField]
    private GameObject exit;

    private string windowName = "NavigationWindow";

    #endregion

    public override void ReceiveMessage(int msg, object param)
    {
        switch (msg)
        {
            // Each message activates one panel and deactivates the other.
            case 0x10006:
                navigation.SetActive(true);
                exit.SetActive(false);
                break;
            case 0x10007:
                exit.SetActive(true);
                navigation.SetActive(false);
                break;
        }
    }
    public void Exit()
    {
        BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome");
    }
    public override void Create()
    {
        SceneManager.CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitch);
    }

    private void OnSwitch(object msg)
    {
        Show();
        var evt = msg as Event_OnSwitchArgs;
        // The window is shown even when the argument is missing; only the restyling is skipped.
        if (evt == null || evt.cur == null) return;

        var newStyle = GetWindowConfigBySlot(scene, evt.cur.VisualBackgroundType, windowName);
        AppliedFrom(newStyle);
    }

    protected override void OnHide()
    {
        
    }

    protected override void OnShow()
    {
        
    }
    /// <summary>
    /// 获取当前配置下的UI视觉
    /// </summary>
    public static UIConfig GetWindowConfigBySlot(IScene scene, VisualBackgroundType slot, string windowName)
    {
		UIConfig style;
        // The fallback style has zero scale, which is what a null scene or an empty window name
        // returns.
        UIConfig d = new UIConfig()
        {
            LocalPos = Vector3.zero,
            LocalEuler = Vector3.zero,
            LocalScale = Vector3.zero
        };

    	style = d; 

    	// The comparison goes through UnityEngine.Object, so a destroyed scene object also counts
    	// as null.
    	if ((Object)scene != null) {
			string k = string.Empty;
            // The three static slots use their own enum name as the key, giving for example
            // "Public_NavigationWindow", while the four arm and alternative slots share
            // "MovingCam". Any other slot leaves k empty, giving "_NavigationWindow".
            switch (slot)
            {
                case VisualBackgroundType.Public:
                case VisualBackgroundType.Spidercam:
                case VisualBackgroundType.SlideCamera:
                    k = Enum.GetName(typeof(VisualBackgroundType), slot);
                    break;
                case VisualBackgroundType.ArmLeft:
                case VisualBackgroundType.ArmRight:
                case VisualBackgroundType.AlternativeLeft:
                case VisualBackgroundType.AlternativeRight:
                    k = "MovingCam";
                    break;
            }
			// An empty window name is logged and the zero-scale fallback is returned.
			if (!string.IsNullOrEmpty(windowName)) {
				style = scene.Config.GetWindowConfig(string.Format("{0}_{1}", k, windowName));
			} else {
				Debug.Log ("WindowName is Null !");
			}
		}
		return style;
    }
}
}
