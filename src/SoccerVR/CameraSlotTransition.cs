namespace SoccerVR
{
    /// <summary>
    /// The football scene's widget for the change of view between camera slots. The change itself
    /// is the player's new stream (FootballPlayer); this widget adds nothing in code.
    /// </summary>
    public class CameraSlotTransition : ISceneWidget<SceneFootball>
    {
    }
}
