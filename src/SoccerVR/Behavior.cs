/*
 * Turns a command string into a Behavior subclass whose Eval carries out the action, such as
 * switching the scene's camera slot or loading a match. Callers call CreateWithString and then
 * Eval on the result if it is not null. The whole input string is kept in behaviorData so that
 * subclasses can parse more from it, such as a match ID.
 */
namespace SoccerVR
{
    public abstract class Behavior
    {
        public static Behavior CreateWithString(string behavior)
        {
            Behavior b = null;
            string behaviorMode = behavior;
            if (behavior.Contains("://"))
            {
                string[] tmp = behavior.Split(':');
                behaviorMode = tmp[0];
            }
            // Both sides are lower-cased, so "LIVE", "Live" and "live" all choose
            // GoToLiveBehavior.
            if (behaviorMode.ToLower().Equals("Live".ToLower()))
            {
                b = new GoToLiveBehavior();
            }
            else if (behaviorMode.ToLower().Equals("Replay".ToLower()))
            {
                b = new GoToReplayBehavior();
            }
            else if (behaviorMode.ToLower().Equals("Spidercam".ToLower()))
            {
                b = new GoToSpidercamBehavior();
            }
            else if (behaviorMode.ToLower().Equals("ArmRight".ToLower()))
            {
                b = new GoToArmRightCamBehavior();
            }
            else if (behaviorMode.ToLower().Equals("ArmLeft".ToLower()))
            {
                b = new GoToArmLeftBehavior();
            }
            else if (behaviorMode.ToLower().Equals("AlternativeLeft".ToLower()))
            {
                b = new GoToAlternativeLeftBehavior();
            }
            else if (behaviorMode.ToLower().Equals("AlternativeRight".ToLower()))
            {
                b = new GoToAlternativeRightBehavior();
            }
            else if (behaviorMode.ToLower().Equals("Studio".ToLower()))
            {
                b = new GoToStudioBehavior();
            }
            else if (behaviorMode.ToLower().Equals("SlideCamera".ToLower()))
            {
                b = new GoToSlideCameraBehavior();
            }
            else if (behaviorMode.ToLower().Equals("Public".ToLower()))
            {
                b = new GoToPublicBehavior();
            }
            else
            {
                // An unknown mode shows an error dialog and leaves b null, which is what the
                // caller gets back.
                VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.DataError), null, null, string.Empty, string.Empty, GlobalUIIcon.Error);
            }
            if (b != null)
                b.behaviorData = behavior;
            return b;
        }

        public abstract void Eval();

        public string behaviorData;

        public object extraData;
    }
}
