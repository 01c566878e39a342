/*
 * Evaluating switches the current football scene's camera to the ArmLeft slot.
 */
namespace SoccerVR
{
    public class GoToArmLeftBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.ArmLeft);
        }
    }
}
