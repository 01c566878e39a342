/*
 * Registers the stereo screen from Cinema3DScreenUD for SM_SEMISPHERE and FM_3DUD, takes both eye
 * cameras from the VR interface, then hides it.
 */
using UnityEngine;
using RallaLia.UI;

public class CinemaSemisphereScreenUD : Cinema3DScreenUD
{
    public override void Init()
    {
        MovieScreenMgr.Regist(SpaceMode.SM_SEMISPHERE, FormatMode.FM_3DUD, this);
        leftCamera = RallaLia.VrInterface.GetLeftCamera();
        rightCamera = RallaLia.VrInterface.GetRightCamera();
        this.gameObject.SetActive(false);
    }
}
