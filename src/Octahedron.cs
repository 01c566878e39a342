using UnityEngine;

/// <summary>
/// Screen mesh for octahedral-projection videos: a unit octahedron seen from inside, whose faces
/// are mapped on the frame as the projection unfolds them. The upper half (+Y) fills the centre
/// diamond of the frame, with the pole at its centre; each lower face fills the frame corner of its
/// quarter. The map is linear on each face, so the flat faces show the panorama without distortion.
/// width and height are the part of the frame the map fills, from its lower-left corner
/// (1, 1 = the whole frame).
/// </summary>
public class Octahedron
{
    private float width;
    private float height;

    public Octahedron(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Nine vertices: the top pole, the four equator corners (shared by the upper and lower faces,
    /// as both map them to the same point), and one bottom pole per lower face, as each maps it to
    /// a different frame corner.
    /// </summary>
    public Mesh Build()
    {
        Vector3[] ring = { Vector3.right, Vector3.forward, Vector3.left, Vector3.back };
        Vector3[] vertices = new Vector3[9];
        Vector2[] uv = new Vector2[9];
        int[] triangles = new int[24];

        vertices[0] = Vector3.up;
        uv[0] = ToFrame(0f, 0f);
        for (int i = 0; i < 4; i++)
        {
            int next = (i + 1) % 4;
            vertices[1 + i] = ring[i];
            uv[1 + i] = ToFrame(ring[i].x, ring[i].z);

            // The lower face between ring[i] and ring[next] maps its pole to the corner on their side.
            Vector3 side = ring[i] + ring[next];
            vertices[5 + i] = Vector3.down;
            uv[5 + i] = ToFrame(Mathf.Sign(side.x), Mathf.Sign(side.z));

            // Wound to face the centre, where the camera is.
            triangles[i * 3] = 0;
            triangles[i * 3 + 1] = 1 + i;
            triangles[i * 3 + 2] = 1 + next;
            triangles[12 + i * 3] = 5 + i;
            triangles[12 + i * 3 + 1] = 1 + next;
            triangles[12 + i * 3 + 2] = 1 + i;
        }

        Mesh mesh = new Mesh();
        mesh.name = "Octahedron";
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        return mesh;
    }

    /// <summary>
    /// Projection coordinates run -1..1 on both axes; the frame area runs 0..width and 0..height.
    /// </summary>
    private Vector2 ToFrame(float x, float z)
    {
        return new Vector2((x * 0.5f + 0.5f) * width, (z * 0.5f + 0.5f) * height);
    }
}
