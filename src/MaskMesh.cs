/*
 * Builds a quad covering a given RectTransform and puts it on this object's MeshFilter, while
 * giving the rect's own MeshRenderer a hover material loaded in Awake. SetRectMesh saves the
 * current mesh and swaps in the quad; RemoveRectMesh puts the saved mesh and originalMat back, so
 * it must follow a SetRectMesh call. Awake stores this component in the static _instance.
 */
using UnityEngine;

public class MaskMesh : MonoBehaviour
{
    public static MaskMesh _instance;
    public Transform meshObj;
    private Material HoverMaterial;
    private Mesh originalMesh;

    public Material originalMat;

    void Awake()
    {
        _instance = this;
        HoverMaterial = Singleton<VRResourceManager>.Instance.Load(RallaLia.ResourceDefine.Material_TextHover) as Material;

    }
    private Vector3[] GetCornersArray(RectTransform trans)
    {
        Vector3[] corners = new Vector3[4];
        trans.GetWorldCorners(corners);
        return corners;
    }
    public void SetRectMesh(RectTransform rect)
    {
        meshObj = rect;
        originalMesh = GetComponent<MeshFilter>().mesh;
        GetComponent<MeshFilter>().mesh = CreateMesh();
        rect.GetComponent<MeshRenderer>().material = HoverMaterial;
    }
    public void RemoveRectMesh()
    {
        GetComponent<MeshFilter>().mesh = originalMesh;
        meshObj.GetComponent<MeshRenderer>().material = originalMat;

    }
    private Mesh CreateMesh()
    {
        //mesh
        Mesh mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;

        // GetWorldCorners gives world-space points in the order bottom-left, top-left, top-right,
        // bottom-right; they are used as mesh vertices unchanged.
        Vector3[] vertices = GetCornersArray(meshObj as RectTransform);

        mesh.vertices = vertices;

        // Triangles

        int[] triangles = new int[6];
        int index = 0;
        int v_index = 0;
        // 0 1 2
        triangles[v_index++] = index;
        triangles[v_index++] = index + 1;
        triangles[v_index++] = index + 2;

        // 0 2 3
        triangles[v_index++] = index;
        triangles[v_index++] = index + 2;
        triangles[v_index++] = index + 3;

        mesh.triangles = triangles;
        return mesh;

    }
}
