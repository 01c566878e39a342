/*
 * Evaluating switches the current football scene's camera to the ArmRight slot.
 */
namespace SoccerVR
{
    public class GoToArmRightCamBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.ArmRight);
        }
    }
}
