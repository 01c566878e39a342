/*
 * Declares a UI window with empty show and hide hooks and a message switch with no cases.
 */
using DG.Tweening;

using UnityEngine;
using SoccerVR;

namespace SoccerVR
{
public class VipWindow : UIWindow
{
    public VipWindow()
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
    }
}
}
