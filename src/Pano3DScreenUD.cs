/*
 * Registers the stereo screen from Cinema3DScreenUD for SM_Pano and FM_3DUD, takes both eye
 * cameras from the VR interface, then hides it.
 */
using UnityEngine;
using RallaLia.UI;

public class Pano3DScreenUD : Cinema3DScreenUD
{
    Mesh SphereMesh;
    public override void Init()
    {
        MovieScreenMgr.Regist(SpaceMode.SM_Pano, FormatMode.FM_3DUD, this);

        leftCamera = RallaLia.VrInterface.GetLeftCamera();
        rightCamera = RallaLia.VrInterface.GetRightCamera();
        this.gameObject.SetActive(false);
    }
        
}
