namespace SoccerVR
{
    /// <summary>
    /// Whether the match is watched live or as a replay.
    /// </summary>
    public enum LivingStatus
    {
        Living,
        Review,
    }
}
