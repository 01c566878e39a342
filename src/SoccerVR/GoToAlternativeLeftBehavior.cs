/*
 * Evaluating switches the current football scene's camera to the AlternativeLeft slot.
 */
namespace SoccerVR
{
    public class GoToAlternativeLeftBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.AlternativeLeft);
        }
    }
}
