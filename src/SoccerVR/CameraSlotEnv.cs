using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Anchors in the stadium where a camera's picture-in-picture screen goes: VIP_YaoBi on the
    /// arm (crane) camera, VIP_DianTu on the rail camera, VIP_FeiMao on the spider camera.
    /// </summary>
    public class CameraSlotEnv : MonoBehaviour
    {
        public GameObject VIP_YaoBi;
        public GameObject VIP_DianTu;
        public GameObject VIP_FeiMao;
    }
}
