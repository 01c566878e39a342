/*
 * Evaluating switches the current football scene's camera to the Spidercam slot.
 */
namespace SoccerVR
{
    public class GoToSpidercamBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.Spidercam);
        }
    }
}
