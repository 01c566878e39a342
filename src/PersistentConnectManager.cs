using UnityEngine;

/// <summary>
/// The long-lived link to the push service. No push service is part of this build, so the link is
/// only marked open and bound to the logged-in user; nothing arrives over it.
/// </summary>
public class PersistentConnectManager : Singleton<PersistentConnectManager>
{
    private bool connected;
    private string userId = string.Empty;

    public void StartConnection()
    {
        connected = true;
        Debug.Log("[PersistentConnect] connection started");
    }

    /// <summary>
    /// Binds the link to the user id; the last id given is the one in use.
    /// </summary>
    public void Login(string uid)
    {
        userId = uid;
        Debug.Log("[PersistentConnect] login uid = " + userId + (connected ? string.Empty : " (not started)"));
    }
}
