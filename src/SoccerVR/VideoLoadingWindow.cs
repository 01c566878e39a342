/*
 * Declares a UI window with a serialized loading transform; its constructor, message handler and
 * show and hide hooks do nothing.
 */
using UnityEngine;
using DG.Tweening;
using SoccerVR;

namespace SoccerVR
{
public class VideoLoadingWindow : UIWindow
{ 
    
    [SerializeField]
    private Transform Loading;


    public VideoLoadingWindow()
    {
    }

    public override void ReceiveMessage(int msg, object param)
    {
    }

    protected override void OnHide()
    {
    }

    protected override void OnShow()
    {
    }

}
}
