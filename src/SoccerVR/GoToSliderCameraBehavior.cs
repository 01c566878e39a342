/*
 * Evaluating switches the current football scene's camera to the SlideCamera slot.
 */
namespace SoccerVR
{
    public class GoToSliderCameraBehavior : Behavior
    {
        public override void Eval()
        {
            SceneManager.CurScene.Get<FootballCameraSlot>().SwithSlot(VisualBackgroundType.SlideCamera);
        }
    }
}
