/// <summary>
/// Play state of the current video, held in UsageData.CurrentPlayStatus. No state is named
/// anywhere in the code yet.
/// </summary>
public enum PlayerStatus
{
}
