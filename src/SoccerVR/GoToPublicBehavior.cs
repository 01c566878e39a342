/*
 * Evaluating switches the current football scene's camera to the Public slot.
 */
namespace SoccerVR
{
    public class GoToPublicBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.Public);
        }
    }
}
