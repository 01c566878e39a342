namespace RallaLia.UI
{
    /// <summary>
    /// How a view context opens; a normal view pauses the view below it.
    /// </summary>
    public enum OpenMethod
    {
        OpenMethod_Normal,
    }
}
