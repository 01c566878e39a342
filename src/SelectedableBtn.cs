using UnityEngine;

/// <summary>
/// Side-bar button that stays highlighted while its page is open.
/// </summary>
public class SelectedableBtn : MonoBehaviour
{
    public GameObject selectedBg;       //选中时的高亮

    public bool Selected
    {
        set
        {
            selectedBg.SetActive(value);
        }
    }
}
