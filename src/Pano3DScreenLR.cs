/*
 * Registers the stereo screen from Cinema3DScreenLR for SM_Pano and FM_3DLR, takes both eye
 * cameras from the VR interface, then hides it.
 */
using UnityEngine;
using RallaLia.UI;

public class Pano3DScreenLR : Cinema3DScreenLR
{
   
    public override void Init()
    {
        MovieScreenMgr.Regist(SpaceMode.SM_Pano, FormatMode.FM_3DLR, this);

        leftCamera = RallaLia.VrInterface.GetLeftCamera();
        rightCamera = RallaLia.VrInterface.GetRightCamera();
        this.gameObject.SetActive(false); 
    }
        
}
