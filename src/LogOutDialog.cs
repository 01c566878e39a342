/*
 * A transition dialog that, on entering, plays its child frame animation in reverse before the
 * base entry runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

/// <summary>
/// 退出登录对话框
/// </summary>
public class LogOutDialog : UITransitionDialog
{
    public override void OnEnter(BaseContext context)
    {
        GetComponentInChildren<SpriteFrameAnimation>().PlayReverse();
        base.OnEnter(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
