/*
 * Adapts the stereo screen from Cinema3DScreenLR to the semisphere space. Init registers it for
 * SM_SEMISPHERE and FM_3DLR, takes both eye cameras from the VR interface and hides it. ResetMesh
 * switches both eye meshes, their texture mapping and the object's orientation between an
 * octahedron and the inherited stored meshes.
 */
using UnityEngine;
using RallaLia.UI;

public class CinemaSemisphereScreenLR : Cinema3DScreenLR
{

    public override void Init()
    {
        
        MovieScreenMgr.Regist(SpaceMode.SM_SEMISPHERE, FormatMode.FM_3DLR, this);

        leftCamera = RallaLia.VrInterface.GetLeftCamera();
        rightCamera = RallaLia.VrInterface.GetRightCamera();
        this.gameObject.SetActive(false);
    }

    public override void ResetMesh()
    {
        Debug.Log("进入切换");
        if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentCBMode == ModelMode.CM_OCTAHEDRON)
        {
            Debug.Log("进入切换八面体");
            OCTAlogti otalo = new OCTAlogti();
            if (otalo != null)
            {
                 
                Debug.Log("ResetMesh otch");       
                leftfilter.mesh = otalo.BuildLeft();
                rightfilter.mesh = otalo.BuildRight();
                // Resetting offset to zero and scale to one on both eyes maps the full 0 to 1
                // texture range onto each octahedron mesh.
                leftScreen.material.mainTextureOffset = new Vector2(0, 0);
                
                leftScreen.material.SetTextureScale("_MainTex", new Vector2(1, 1));

                rightSceen.material.mainTextureOffset = new Vector2(0, 0);
                rightSceen.material.SetTextureScale("_MainTex", new Vector2(1, 1));
                // The oct shader keyword is enabled here and disabled again in the sphere branch.
                leftScreen.material.EnableKeyword("oct");
                rightSceen.material.EnableKeyword("oct");
                transform.eulerAngles =  new Vector3(0, 0, 0);
            }
        }
        else
        {
            Debug.LogWarning("ResetMesh sphere");
            leftfilter.mesh = LeftMesh;
            rightfilter.mesh = RightMesh;
            // The stored sphere meshes need a -90 degree turn on both X and Y.
            transform.eulerAngles = new Vector3(-90,-90,0);
            leftScreen.material.DisableKeyword("oct");
            rightSceen.material.DisableKeyword("oct");
        }
    }


}
