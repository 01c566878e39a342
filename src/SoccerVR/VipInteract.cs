/*
 * Declares an empty MonoBehaviour component with no fields or behavior.
 */
using SoccerVR;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SoccerVR
{
public class VipInteract : MonoBehaviour
{
}
}
