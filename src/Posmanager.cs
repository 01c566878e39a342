/*
 * Turns three UI sliders into a local position. Each frame the slider values are converted to
 * coordinates, shown in a text label and applied to a target transform. The Click methods nudge
 * the sliders by fixed steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
//拖动条坐标
public class Posmanager : UnityEngine.MonoBehaviour, IPointerClickHandler

{
    public Text Tip;
    public Slider xPos, yPos, zPos;
    public float xStr, yStr, zStr;
    public Transform ObjPos;
    void Start()
    {
        xPos.value = 0.5f;
        yPos.value = 0.5f;
        zPos.value = 0.5f;
    }
    void Update()
    {
        TransformFun();
        //输出拖动条的坐标
        Tip.text = "x  : " + xStr + "\n" + "y  : " + yStr + "\n" + "z  :  " + zStr;
        //赋坐标给对象Obj
        ObjPos.transform.localPosition = new Vector3(xStr, yStr, zStr);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }
    /// <summary>
    /// 计算拖动条的值
    /// </summary>
    void TransformFun()
    {
        // Each slider is centred at 0.5 and scaled, then rounded to one decimal. For example, an x
        // value of 0.75 gives 0.25 * 1024 = 256; z uses the larger factor 8192.
        xStr = (float)(System.Math.Round((xPos.value - 0.5) * 1024, 1));
        yStr = (float)(System.Math.Round((yPos.value - 0.5) * 1024, 1));
        zStr = (float)(System.Math.Round((zPos.value - 0.5) * 8192, 1));
    }
    /// <summary>
    /// 调整位置
    /// </summary>
    public void ClickAX()
    {
        // One x or y step moves the object about 2.05 units (0.002 * 1024). One z step moves it
        // about 1.64 units (0.0002 * 8192).
        xPos.value = xPos.value + 0.002f;
    }
    public void ClickAY()
    {
        yPos.value = yPos.value + 0.002f;
    }
    public void ClickSZ()
    {
        zPos.value = zPos.value - 0.0002f;
    }
    public void ClickSX()
    {
        xPos.value = xPos.value - 0.002f;
    }
    public void ClickSY()
    {
        yPos.value = yPos.value - 0.002f;
    }
    public void ClickAZ()
    {
        zPos.value = zPos.value + 0.0002f;
    }
}
