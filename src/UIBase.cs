/*
 * Declares an empty MonoBehaviour type with no members of its own.
 */
using UnityEngine;

public class UIBase : MonoBehaviour {
}
