// Stand-in for the Google VR SDK's GvrViewer (outside code, not the SDK): the viewer object and its back-button event.
using System;
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    static GvrViewer instance;

    // The viewer in the scene, or null when there is none.
    public static GvrViewer Instance { get { return instance; } }

    // Raised in Update on the frame the back button (KeyCode.Escape on Android) goes down.
    public event Action OnBackButton;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && OnBackButton != null) OnBackButton();
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
