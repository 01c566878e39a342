namespace SoccerVR
{
    /// <summary>
    /// Window messages of the welcome scene; it has none yet, and its windows ignore messages.
    /// </summary>
    public enum MessageConstant
    {
    }
}
