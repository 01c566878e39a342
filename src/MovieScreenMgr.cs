/*
 * Keeps a static registry of video screens keyed by space and format, and tracks which screen is
 * current. Start subscribes to notifications for VR mode, movie end, projection mode, screen
 * switching and app end. Each handler forwards to the current screen. SetActiveSpace must be
 * called before SetActiveScreen picks a screen, and Clear empties the registry and removes the
 * subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovieScreenMgr
{

    public static void Start()
    {
        NotificationCenter.GetInstance().AddObsever(NotificationKey.SWITCH_VRMODE, SwitchVRMode);
        NotificationCenter.GetInstance().AddObsever(NotificationKey.MOVIEEND, MovieEnd);

        NotificationCenter.GetInstance().AddObsever(NotificationKey.SET_CB_MODE, SetCBMode);
        NotificationCenter.GetInstance().AddObsever(NotificationKey.SWITCH_SCREEN, SwitchScreen);
        NotificationCenter.GetInstance().AddObsever(NotificationKey.ENTER_APP_END, ResetScreen);

    }


    public static void SwitchVRMode(object msg)
    {
        // Unboxing throws if the message is null or is not a bool.
        bool flag = (bool)msg;
        Debug.Log("SwitchVRMode" + flag);
        if (S_CurrentScreen != null)
        {
            S_CurrentScreen.SetVRMode(flag);
        }
    }

    public static void ResetScreen(object msg)
    {
        if (S_CurrentScreen != null)
        { 
            S_CurrentScreen.SetNone();
        }
    }

    /// <summary>
    /// Clear does not reset this field, so the last chosen space survives a clear.
    /// </summary>
    static SpaceMode S_SpaceMode = SpaceMode.SM_DEFAULT;
    static FormatMode S_CurrentIndex = FormatMode.FM_2D;
    static IScreenInterface S_CurrentScreen = null;
    /// <summary>
    /// Maps space, then format, to a screen. Each pair holds one screen, and the last registration
    /// wins.
    /// </summary>
    static Dictionary<SpaceMode, Dictionary<FormatMode, IScreenInterface>> S_screenList_ = new Dictionary<SpaceMode, Dictionary<FormatMode, IScreenInterface>>();
    public static void  Regist(SpaceMode sm, FormatMode fm, IScreenInterface screen)
    {
        Dictionary<FormatMode, IScreenInterface> formatlist;
        if(!S_screenList_.TryGetValue(sm, out formatlist))
        {
            formatlist = new Dictionary<FormatMode, IScreenInterface>();
            S_screenList_[sm] = formatlist;
        }

        formatlist[fm] = screen;
 
        // Each registration ends the previous current screen and takes its place, so after a batch
        // of registrations the last screen registered is current.
        if(S_CurrentScreen != null)
        {
            S_CurrentScreen.End();
        }

        Debug.Log("Regist screen" + S_CurrentScreen + sm + fm + screen);
        S_CurrentScreen = screen;
    }


    public static void SetCBMode(object msg)
    {
        // The cast only checks the message type. ResetMesh reads the mode itself from MovieMgr's
        // play setting.
        ModelMode sm = (ModelMode)msg;
        if(S_CurrentScreen != null)
        {
            S_CurrentScreen.ResetMesh();
        }
    }

    static void MovieEnd(object msg)
    {
        if(S_CurrentScreen!=null)
        {
            S_CurrentScreen.MovieEnd();
        }
    }


    public static void SwitchScreen(object msg)
    {
        FormatMode fm = (FormatMode)msg;
        Debug.LogWarning("SwitchScreen" + fm);
        SetActiveScreen(fm);
    }
    
    public static void SetActiveSpace(SpaceMode sm)
    {
        S_SpaceMode = sm;
    }

    public static void SetActiveScreen(FormatMode fm)
    {
        Debug.LogWarning("SetActiveScreen"+S_CurrentIndex+":"+fm+S_SpaceMode);
        IScreenInterface screen;
        Dictionary<FormatMode, IScreenInterface> formatlist;
        // If either lookup finds nothing, the method logs and returns, leaving the current screen
        // and S_CurrentIndex unchanged.
        if(!S_screenList_.TryGetValue(S_SpaceMode, out formatlist))
        {
            Debug.Log("no such space registered!  " + S_SpaceMode);
            return;
        }

        if(!formatlist.TryGetValue(fm, out screen))
        {
            Debug.Log("no such screen registered!  " + fm);
            return;
        }

        // The new screen is shown before the old one is ended.
        screen.ActivateSelf();

        S_CurrentIndex = fm;

        // If the same screen is chosen again, it stays active and is not ended.
        if(S_CurrentScreen != null && S_CurrentScreen != screen)
        {
            S_CurrentScreen.End();
        }

        S_CurrentScreen = screen;
    }

    public static IScreenInterface GetCurrentActiveScreen()
    {
        return S_CurrentScreen;
    }

    public static void BindMovieScreen(CinemaPlayer moviePlayer)
    {
        Debug.Log("BindMovieScreen::" +S_CurrentIndex + "S_CurrentScreen=" + S_CurrentScreen);
        if(S_CurrentScreen != null)
        {
            // The screen is shown before binding because every screen hides itself after
            // registering.
            S_CurrentScreen.ActivateSelf();
            S_CurrentScreen.BindMediaPlayer(moviePlayer);
        }
    }

    public static void Clear()
    {

        foreach (KeyValuePair<SpaceMode, Dictionary<FormatMode, IScreenInterface>> entry in S_screenList_)
        {
            entry.Value.Clear();
        }
        S_screenList_.Clear();
        S_CurrentIndex = FormatMode.FM_2D;
        S_CurrentScreen = null;

        // Notifications are ignored from here until Start subscribes again.
        NotificationCenter.GetInstance().RemoveObsever(NotificationKey.SWITCH_VRMODE, SwitchVRMode);
        NotificationCenter.GetInstance().RemoveObsever(NotificationKey.MOVIEEND, MovieEnd);
        NotificationCenter.GetInstance().RemoveObsever(NotificationKey.SET_CB_MODE, SetCBMode);
        NotificationCenter.GetInstance().RemoveObsever(NotificationKey.SWITCH_SCREEN, SwitchScreen);
        NotificationCenter.GetInstance().RemoveObsever(NotificationKey.ENTER_APP_END, ResetScreen);
    }
}
