namespace SoccerVR
{
    /// <summary>
    /// The icon a GlobalUIManager dialog shows: the child of its "Icon" object with this name.
    /// </summary>
    public enum GlobalUIIcon
    {
        None,
        Error,
        NoNetwrok,
    }
}
