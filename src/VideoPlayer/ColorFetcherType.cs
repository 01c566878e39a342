namespace VideoPlayer
{
    /// <summary>
    /// Layout of the colour blocks burned into the video: one row of nine (the default, for a codec
    /// whose layout nobody set) or a 3x3 grid.
    /// </summary>
    public enum ColorFetcherType
    {
        Liner,
        Grid,
    }
}
