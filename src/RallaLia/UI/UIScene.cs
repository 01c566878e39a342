namespace RallaLia.UI
{
    /// <summary>
    /// Script on a scene's root. After the scene is loaded ContextManager calls OnWillLoad and then
    /// OnEnter; OnExit runs before the scene is left.
    /// </summary>
    public class UIScene : BaseView
    {
        protected ContextManager contextManager
        {
            get { return ContextManager.Instance; }
        }

        public virtual void OnWillLoad(BaseContext context)
        {
            UnityEngine.Debug.Log(context.UIRes.Name + " will load");
        }
    }
}
