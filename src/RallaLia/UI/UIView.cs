namespace RallaLia.UI
{
    /// <summary>
    /// A view opened by ContextManager. It is in the background from OnPause until OnResume, that
    /// is while another view covers it. Exiting does not destroy it; subclasses that go away on exit
    /// destroy themselves.
    /// </summary>
    public class UIView : BaseView
    {
        public bool InBackground { get; private set; }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
            InBackground = true;
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
            InBackground = false;
        }
    }
}
