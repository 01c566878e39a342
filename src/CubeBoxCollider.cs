/*
 * Turns clicks on a background collider into window toggles. If the scene selection page is open,
 * a click hides it. Otherwise a click that is not over a UI element goes to the Posmanager and
 * opens or closes the main cinema window through the bottom bar.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using RallaLia.VR;

[RequireComponent(typeof(Collider))]
public class CubeBoxCollider : MonoBehaviour, IPointerClickHandler
{
    public CinemaWindowEx cinemawindow;
    public CinemaBottomBarEx bottomBar;
    public MovieSceneSelectionPage pageWindow;
    public Posmanager mpos;

    public void Start()
    {
        // Makes this object the gaze input's default target; OnDestroy clears it again.
        GazeInputModule.defaultTarget = gameObject;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (pageWindow.gameObject.activeSelf)
        {
            pageWindow.Hide();
        }
        else
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                mpos.OnPointerClick(eventData);

                if (cinemawindow.gameObject.activeSelf)
                {
                    bottomBar.CloseMainWindow();
                }
                else
                {
                    bottomBar.OpenMainWindow();
                }
            }
        }
    }

    private void OnDestroy()
    {
        GazeInputModule.defaultTarget = null;
    }
}
