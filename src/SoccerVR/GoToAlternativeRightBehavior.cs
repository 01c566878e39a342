/*
 * Evaluating switches the current football scene's camera to the AlternativeRight slot.
 */
namespace SoccerVR
{
    public class GoToAlternativeRightBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.AlternativeRight);
        }
    }
}
