/*
 * Sets up the main canvas: Awake tags the object and adds a CanvasGroup to it, since
 * GetComponentInChildren finds its required Canvas first. Start instantiates the navigation prefab
 * from the resource manager and parents it under this object.
 */
using UnityEngine;

using RallaLia;
using VR_MANAGER_H5;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class UINavigation : Singleton<UINavigation>
{
    private GameObject resetButtonObject;
    private Button resetButton;
    public CanvasGroup canvasGroup;

    void Awake()
    {
        enabled = true;
        tag = "MainCanvas";
        canvasGroup = GetComponentInChildren<Canvas>().gameObject.AddComponent<CanvasGroup>();
    }
    // Use this for initialization
    public void Start()
    {
        resetButtonObject = GameObject.Instantiate((GameObject)Singleton<VRResourceManager>.
            Instance.Load(ResourceDefine.UI_NAVIGATION));
        resetButtonObject.transform.SetParent(transform);
        resetButton = resetButtonObject.GetComponentInChildren<Button>();

        resetButtonObject.SetActive(true);

    }
    public void OnDestroy()
    {

    }
    private void Reset(object msg)
    {
        VrInterface.Recenter();
    }
}
