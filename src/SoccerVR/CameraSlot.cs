namespace SoccerVR
{
    /// <summary>
    /// One camera position of the match (Initial/CameraSlot): its kind and the video stream it
    /// shows.
    /// </summary>
    public class CameraSlot
    {
        public string Name;
        public VisualBackgroundType VisualBackgroundType;
        public int VideoStreamID;
    }
}
