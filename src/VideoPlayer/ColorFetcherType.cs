namespace VideoPlayer
{
    /// <summary>
    /// Layout of the colour blocks burned into the video: a 3x3 grid or one row of nine.
    /// </summary>
    public enum ColorFetcherType
    {
        Grid,
        Liner,
    }
}
