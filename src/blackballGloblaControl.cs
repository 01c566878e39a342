using UnityEngine;

/// <summary>
/// The dark backdrop behind the login, password and redeem-code views. VRPlayer instantiates it
/// once (Normal/Userlogin/blackballGlobal); it stays hidden until a view shows it on enter or
/// resume and hides it again on pause or exit.
/// </summary>
public class blackballGloblaControl : MonoBehaviour
{
    public static blackballGloblaControl _instance;

    void Awake()
    {
        _instance = this;
        Show(false);
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
