/// <summary>
/// note: 处理文字弯曲
/// </summary>
/// 
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// A Text subclass that bends each glyph vertex around a circle of radius Radius times scaleFactor,
/// so the line of text is drawn along an arc.
/// </summary>
[ExecuteInEditMode]
public class CurveText : Text
{
    public float Radius = 10;
    public float warpAngle = 360.0f;
    public float scaleFactor = 100.0f;
    private readonly float _halfDeg = 0.002778f;
    private float _curcumference = -1;//周长  

    private float curcumference
    {
        get
        {
            // This is the circumference in mesh units. For example, Radius 10 and scaleFactor 100
            // give 2π × 1000, about 6283.
            _curcumference = (Mathf.PI * 2.0f * Radius) * scaleFactor;

            return _curcumference;
        }

    }
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);

        UIVertex vertex = default(UIVertex);

        for (int i = 0; i < toFill.currentVertCount; i++)
        {
            toFill.PopulateUIVertex(ref vertex, i);
            var pos = vertex.position;

            // A vertex at x equal to a quarter of the circumference gives 0.25, a 90° clockwise
            // turn onto the circle's right side. Its y then moves it outward along that radius.
            var percentage = vertex.position.x / curcumference;//获取当前占周长的百分比

            var eulerAngleZ = Quaternion.Euler(0.0f, 0.0f, -percentage * 360.0f);

            var assemblePos = eulerAngleZ * Vector3.up;

            pos = assemblePos * Radius * scaleFactor + assemblePos * vertex.position.y;

            // Shifts the circle down by its radius so that a vertex at x 0, y 0 stays at the
            // origin.
            pos += Vector3.down * Radius * scaleFactor;

            vertex.position = pos;

            toFill.SetUIVertex(vertex, i);

        }
    }
    void Update()
    {
        // Clamping keeps both values positive so the circumference, used as a divisor when
        // vertices are placed, is never zero.
        if (Radius <= 0)
        {
            Radius = 0.001f;
        }
        if (scaleFactor <= 0)
        {
            scaleFactor = 0.001f;
        }
        // With warpAngle 360, 360 × 0.002778 is about 1, so the width is about the full
        // circumference. Smaller angles give that share of it.
        rectTransform.sizeDelta = new Vector2(curcumference * warpAngle * _halfDeg, rectTransform.sizeDelta.y);
    }

}
