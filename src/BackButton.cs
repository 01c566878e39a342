/*
 * Keeps the back icon active once it starts and, when pressed, asks the shared context manager to
 * go back.
 */
using UnityEngine;

using RallaLia.UI;

/// <summary>
/// 针对DAYDREAM和PCVR的左上角菜单退出图标
/// </summary>
public class BackButton : MonoBehaviour
{

    void Start()
    {
        gameObject.SetActive(true);
    }

    public void BackButtonPressed()
    {
        ContextManager.Instance.OnBack();
    }
}
