namespace SoccerVR
{
    /// <summary>
    /// A football scene widget that follows the camera slot: HandleCameraSlot runs at every
    /// "SwitchSlot" of the scene while it is attached.
    /// </summary>
    public abstract class CameraSlotSwitchHandler : ISceneWidget<SceneFootball>
    {
        public override void OnAttach()
        {
            CurScene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, OnSwitchSlot);
        }

        public override void OnDetach()
        {
            CurScene.Events.RemoveListner(SceneFootball.Event_OnSlotSwitch, OnSwitchSlot);
        }

        private void OnSwitchSlot(object msg)
        {
            Event_OnSwitchArgs args = (Event_OnSwitchArgs)msg;
            HandleCameraSlot(args.lst, args.cur);
        }

        protected abstract void HandleCameraSlot(CameraSlot lst, CameraSlot cur);
    }
}
