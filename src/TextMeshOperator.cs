/*
 * Start keeps the renderer's texture but swaps its material for nowMat, writing that texture into
 * nowMat itself, so every renderer sharing nowMat shows it; GetCornersArray returns the rect's
 * world corners.
 */
using UnityEngine;

public class TextMeshOperator : MonoBehaviour
{
    public Material nowMat;
    private Material loadedMat;

    private void Start()
    {
        loadedMat = GetComponent<MeshRenderer>().material;
        nowMat.mainTexture = loadedMat.mainTexture;
        GetComponent<MeshRenderer>().material = nowMat;
    }

    private void Update()
    {
    }

    public Vector3[] GetCornersArray()
    {
        Vector3[] corners = new Vector3[4];
        GetComponent<RectTransform>().GetWorldCorners(corners);
        return corners;
    }

}
