/*
 * Evaluating this behavior has no effect, because its Eval body is empty.
 */
namespace SoccerVR
{
    public class GoToVIPBehavior : Behavior
    {
        public override void Eval()
        {

        }
    }
}
