namespace SoccerVR
{
    /// <summary>
    /// The scene event "SwitchSlot": the slot left (null at the first switch) and the new one.
    /// </summary>
    public class Event_OnSwitchArgs
    {
        public CameraSlot lst;
        public CameraSlot cur;
    }
}
