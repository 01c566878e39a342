/*
 * A transition view that posts ENABLE_RIGHT_USERPANEL_EVENT with false when it enters or resumes,
 * and with true when another view pauses it or it exits. Each override runs the base transition
 * first and then posts the event, so subclasses that call base keep this pairing.
 */
namespace RallaLia.UI
{
    public class UITransitionView_enableRightpart: UITransitionView
    {
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, false);
        }
        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, true);
        }
        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, false);
        }
        public override void OnExit(BaseContext context)
        {

            base.OnExit(context);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, true);
        }
    }
}
