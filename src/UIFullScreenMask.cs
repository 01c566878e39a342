using UnityEngine;

/// <summary>
/// Full-screen mask that blocks the UI behind a prompt. The prompt closing (UISubmitWarnning on
/// disable or destroy) hides it; hiding when no mask exists does nothing.
/// </summary>
public class UIFullScreenMask : MonoBehaviour
{
    private static UIFullScreenMask current;

    void Awake()
    {
        current = this;
    }

    public static void Hide()
    {
        if (current)
        {
            current.gameObject.SetActive(false);
        }
    }
}
