using UnityEngine;

/// <summary>
/// Octahedron meshes for side-by-side stereo octahedral videos: each eye's map fills its own half
/// of the frame (left eye 0..0.5, right eye 0.5..1 across), so the material keeps its whole-frame
/// offset and scale.
/// </summary>
public class OCTAlogti
{
    public Mesh BuildLeft()
    {
        return Build(0f);
    }

    public Mesh BuildRight()
    {
        return Build(0.5f);
    }

    private Mesh Build(float offset)
    {
        Mesh mesh = new Octahedron(0.5f, 1f).Build();
        Vector2[] uv = mesh.uv;
        for (int i = 0; i < uv.Length; i++)
        {
            uv[i].x += offset;
        }
        mesh.uv = uv;
        return mesh;
    }
}
