namespace VideoPlayer
{
    /// <summary>
    /// Projection of a video. The names are the "Type" strings of the server's stream list, which
    /// are parsed into this enum, so they must keep their spelling. Builder has no renderer for
    /// Octahedron360.
    /// </summary>
    public enum RendererType
    {
        Sphere360,
        Sphere180,
        Plane,
        Octahedron180,
        Octahedron360,
    }
}
