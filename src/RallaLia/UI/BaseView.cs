/*
 * Base MonoBehaviour for UI views, with four virtual lifecycle hooks (enter, exit, pause, resume)
 * that each receive the screen's BaseContext and by default only log its resource name with the
 * event.
 */
using UnityEngine;
using RallaLia;
using RallaLia.ResourceManage;

namespace RallaLia.UI
{
    public abstract class BaseView : MonoBehaviour
    {
        public virtual void OnEnter(BaseContext context)
        {
            Debug.Log(context.UIRes.Name + " enter");
        }
        public virtual void OnExit(BaseContext context)
        {
            Debug.Log(context.UIRes.Name + " exit");
        }
        public virtual void OnPause(BaseContext context)
        {
            Debug.Log(context.UIRes.Name + " pause");
        }
        public virtual void OnResume(BaseContext context)
        {
            Debug.Log(context.UIRes.Name + " resume");
        }
    }
}
