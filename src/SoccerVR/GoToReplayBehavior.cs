namespace SoccerVR
{
    public class GoToReplayBehavior : Behavior
    {
        public override void Eval()
        {
            int matchID;
            if (!int.TryParse(behaviorData.Replace("replay://replay?MatchID=", string.Empty), out matchID))
            {
                VRSingleton<GlobalUIManager>.Instance.Show(string.Format("{0}:MatchId为空", Localization.Get(R.Lang.DataError)), null, null, string.Empty, string.Empty, GlobalUIIcon.Error);
            }
            else
            {
                BaseScene<SceneFootball, MatchInfo>.Goto("SoccerVR/Scenes/Football", new MatchInfo(matchID, true));
            }
        }
    }
}
