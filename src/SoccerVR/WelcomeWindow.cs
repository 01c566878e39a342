/*
 * Declares the welcome UI window; an empty switch ignores messages, and showing it only writes a
 * debug log line.
 */
using UnityEngine;
using SoccerVR;

namespace SoccerVR
{
public class WelcomeWindow : UIWindow
{
    public WelcomeWindow()
    {
    }

    public override void ReceiveMessage(int msg, object param)
    {
        switch ((MessageConstant)msg)
        { 
        
        }
    }

    protected override void OnHide()
    {
    }

    protected override void OnShow()
    {
        Debug.Log("C# WelcomeWindow.OnShow");
    }
}
}
