/*
 * Empty MonoBehaviour attached by VRApplication.Awake; its Awake and Update do nothing.
 */
using UnityEngine;
namespace RallaLia
{
    public class VRApplicationPlatform : MonoBehaviour
    {
        void Awake()
        {
        }

        public void Update()
        {
        }
    }
}
