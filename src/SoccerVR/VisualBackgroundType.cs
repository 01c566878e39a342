namespace SoccerVR
{
    /// <summary>
    /// The kind of a camera slot. The names are data: layout config keys and link names.
    /// </summary>
    public enum VisualBackgroundType
    {
        Public = 0,
        Spidercam,
        SlideCamera,
        ArmLeft,
        ArmRight,
        AlternativeLeft,
        AlternativeRight,
        Studio,
    }
}
