/*
 * Evaluating switches the current football scene's camera to the Studio slot.
 */
namespace SoccerVR
{
    public class GoToStudioBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.Studio);
        }
    }
}
