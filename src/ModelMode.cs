/// <summary>
/// The mesh a panoramic video is mapped on: a sphere, or an octahedron for octahedral-projection
/// videos.
/// </summary>
public enum ModelMode
{
    CM_SPHERE,
    CM_OCTAHEDRON,
}
