/*
 * Maps a point given in unit-square coordinates to a 3D position for placing an interaction item.
 * FindArea tests the point against seven polygons that together tile the square from 0 to 1 on
 * both axes, in a fixed order. It hands the point to the FindPos subclass paired with the first
 * polygon that contains it. Each FindPos turns x and y into a direction vector by its own formula,
 * then scales it to a length of z times 500.
 */
using System;
using UnityEngine;
/// <summary>
/// 二维点是否在多边形内算法 用于测试显示位置
/// </summary>
public class PointInPoly : SynSingleton<PointInPoly>
{
    /// <summary>
    /// 第一块
    /// </summary>
    public float[] frontareax;
    public float[] frontareay;
    /// <summary>
    /// 第二块
    /// </summary>
    public float[] leftareaUpx;
    public float[] leftareaUpy;
    /// <summary>
    /// 第三块
    /// </summary>
    public float[] leftareaDownx;
    public float[] leftareaDowny;
    /// <summary>
    /// 第四块
    /// </summary>
    public float[] backareaLeftx;
    public float[] backareaLefty;
    /// <summary>
    /// 第五块
    /// </summary>
    public float[] backareaRightx;
    public float[] backareaRighty;
    /// <summary>
    /// 第六块
    /// </summary>
    public float[] rightareaUpx;
    public float[] rightareaUpy;

    public float[] rightareaDownx;
    public float[] rightareaDowny;

    public PointInPoly()
    {
        // The front polygon is the diamond (0.25,0.5), (0.5,1), (0.75,0.5), (0.5,0); the six
        // triangles fill the square's remaining corners around it.
        frontareax = new float[] { 0.25f, 0.5f, 0.75f, 0.5f };
        frontareay = new float[] { 0.5f, 1f, 0.5f, 0f };
        leftareaUpx = new float[] { 0f, 0.5f, 0.25f };
        leftareaUpy = new float[] { 1f, 1f, 0.5f };
        leftareaDownx = new float[] { 0f, 0.25f, 0.5f };
        leftareaDowny = new float[] { 0f, 0.5f, 0f };
        backareaLeftx = new float[] { 0f, 0f, 0.25f };
        backareaLefty = new float[] { 0f, 1f, 0.5f };
        backareaRightx = new float[] { 0.75f, 1f, 1f };
        backareaRighty = new float[] { 0.5f, 1f, 0f };
        rightareaUpx = new float[] { 0.5f, 1f, 0.75f };
        rightareaUpy = new float[] { 1f, 1f, 0.5f };
        rightareaDownx = new float[] { 0.5f, 0.75f, 1f };
        rightareaDowny = new float[] { 0f, 0.5f, 0f };
    }

    public Vector3 FindArea(float testx, float testy, float testz)
    {
        Vector3 mReturnWorldPos = Vector3.one;
        int ret = 0;
        // FindPosOne is the fallback: a point inside no polygon, such as one outside the square,
        // is mapped as if in the first polygon, with ret left at 0.
        FindPos mCurrentFindPos = new FindPosOne();
        // Order settles shared edges: the crossing test counts some boundary points as inside, and
        // the earliest polygon that accepts a point wins.
        if (CheckPointInPoly(frontareax.Length, frontareax, frontareay, testx, testy))
        {
            Debug.Log("第一张图");
            ret = 1;
        }
        else if (CheckPointInPoly(leftareaUpx.Length, leftareaUpx, leftareaUpy, testx, testy))
        {
            Debug.Log("第二张图");
            mCurrentFindPos = new FindPosTwo();
            ret = 2;
        }
        else if (CheckPointInPoly(leftareaDownx.Length, leftareaDownx, leftareaDowny, testx, testy))
        {
            Debug.Log("第三张图");
            mCurrentFindPos = new FindPosThree();
            ret = 3;
        }
        else if (CheckPointInPoly(backareaLeftx.Length, backareaLeftx, backareaLefty, testx, testy))
        {
            Debug.Log("第四张图");
            mCurrentFindPos = new FindPosFour();
            ret = 4;
        }
        else if (CheckPointInPoly(backareaRightx.Length, backareaRightx, backareaRighty, testx, testy))
        {
            Debug.Log("第五张图");
            mCurrentFindPos = new FindPosFive();
            ret = 5;
        }
        else if (CheckPointInPoly(rightareaUpx.Length, rightareaUpx, rightareaUpy, testx, testy))
        {
            Debug.Log("第六张图");
            mCurrentFindPos = new FindPosSix();
            ret = 6;
        }
        else if (CheckPointInPoly(rightareaDownx.Length, rightareaDownx, rightareaDowny, testx, testy))
        {
            Debug.Log("第七张图");
            mCurrentFindPos = new FindPosSeven();
            ret = 7;
        }

        mReturnWorldPos = mCurrentFindPos.FindPosInScreen(testx, testy, testz);
        Debug.LogWarning("testx = " + testx + "  testy = " + testy + " ret=" + ret);
        return mReturnWorldPos;
    }

    /// <summary>
    /// 二位多边形点检测
    /// </summary>
    /// <param name="nvert"></param>
    /// <param name="vertx"></param>
    /// <param name="verty"></param>
    /// <param name="testx"></param>
    /// <param name="testy"></param>
    /// <returns></returns>
    public bool CheckPointInPoly(int nvert, float[] vertx, float[] verty, float testx, float testy)
    {
        // nvert must not exceed the length of either array.
        int i, j;
        bool is_in = false;
        // Casts a ray from the test point toward +x and flips is_in for each edge it crosses, so
        // an odd count means inside; j starts at the last vertex so the polygon closes. Example:
        // (0.5,0.5) against the front diamond crosses only the edge from (0.5,1) to (0.75,0.5), at
        // x = 0.75, so it is inside.
        for (i = 0, j = nvert - 1; i < nvert; j = i++)
        { 
            // The first test needs the edge's ends on opposite sides of testy, so verty[j] -
            // verty[i] is never zero in the division; horizontal edges are skipped.
            if (((verty[i] > testy) != (verty[j] > testy)) && (testx < ((vertx[j] - vertx[i]) * (testy - verty[i]) / (verty[j] - verty[i]) + vertx[i])))
            {
                is_in = !is_in;
            }
        }        
        return is_in;
    }
    
}

public abstract class FindPos
{
    /// <summary>
    /// The implementations here return a point whose distance from the origin is z times 500, for
    /// non-negative z.
    /// </summary>
    public abstract Vector3 FindPosInScreen(float x, float y, float z);
}

public class FindPosOne : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        // Example: (0.5, 0.5, 1) gives direction (0, 0, 1) and result (0, 0, 500); x = 0.25
        // instead gives (-1, 0, 1), about (-354, 0, 354).
        Vector3 mCurrentPos = Vector3.zero;
        mCurrentPos.x = (float)((x - 0.5) * 4);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * 2);
        // For y in 0..1 this component stays between 0.5 and 1.5, so the direction points toward
        // +z and is never zero.
        mCurrentPos.z = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * -2);

        z = z * 500;
        Vector3 mRectPos;
        // Dividing by the vector's length normalizes it, so the result's length equals z, which
        // was already multiplied by 500.
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}
public class FindPosTwo : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;
        Vector3 mCurrentPos = Vector3.zero;
        // The x component stays between -1.5 and -0.5 for y in 0..1 and the y component is
        // negated, so the point lies on the -x side. Example: x = 0.25, y = 0.75 gives (-0.75,
        // -0.433, 0).
        mCurrentPos.x = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * 2);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * -2);
        mCurrentPos.z = (float)((Math.Abs(x) - 0.25) * -4);

        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}

public class FindPosThree : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;

        Vector3 mCurrentPos = Vector3.zero;
        // Same formula as FindPosTwo.
        mCurrentPos.x = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * 2);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * -2);
        mCurrentPos.z = (float)((Math.Abs(x) - 0.25) * -4);
        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}

public class FindPosFour : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;
        Vector3 mCurrentPos = Vector3.zero;
        // x has no offset, and z stays between -1.5 and -0.5, so the point lies on the -z side.
        // Example: x = 0.125, y = 0.5 gives (-0.5, 0, -1).
        mCurrentPos.x = (float)(-x) * 4;
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * 2);
        mCurrentPos.z = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * 2);
        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}

public class FindPosFive : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;
        Vector3 mCurrentPos = Vector3.zero;
        // Like FindPosFour but with x offset by 0.75. Example: x = 0.875, y = 0.5 gives (0.5, 0,
        // -1), about (224, 0, -447) for z = 1.
        mCurrentPos.x = (float)((x - 0.75) * 4);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * 2);
        mCurrentPos.z = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * 2);

        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}

public class FindPosSix : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;
        Vector3 mCurrentPos = Vector3.zero;

        // x stays between 0.5 and 1.5 for y in 0..1, putting the point on the +x side, with y
        // negated as in FindPosTwo. Example: x = 0.75, y = 0.5 gives (1, 0, 0), and (500, 0, 0)
        // for z = 1.
        mCurrentPos.x = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * -2);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * -2);
        mCurrentPos.z = (float)((Math.Abs(x) - 0.75) * 4);
        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}

public class FindPosSeven : FindPos
{
    public override Vector3 FindPosInScreen(float x, float y, float z)
    {
        Vector3 mRectPos = Vector3.zero;
        Vector3 mCurrentPos = Vector3.zero;

        // Same formula as FindPosSix.
        mCurrentPos.x = (float)((((Math.Abs(y) - 0.5) * 0.5f) - 0.5) * -2);
        mCurrentPos.y = (float)((y - 0.5) * 0.866f * -2);
        mCurrentPos.z = (float)((Math.Abs(x) - 0.75) * 4);
        z = z * 500;
        mRectPos.x = mCurrentPos.x * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.y = mCurrentPos.y * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        mRectPos.z = mCurrentPos.z * z / (float)Math.Sqrt(mCurrentPos.x * mCurrentPos.x + mCurrentPos.y * mCurrentPos.y + mCurrentPos.z * mCurrentPos.z);
        Debug.LogWarning("vet.x = " + mRectPos.x + "  vet.y" + mRectPos.y + " vet.z" + mRectPos.z);
        return mRectPos;
    }
}
