/*
 * Marks one event on an arc line. Gaze hover shows its detail window and forwards the hover, with
 * its world position, to the owning ArchEventLineWindow; exit hides the window. init must be
 * called with that window, and until then Update does nothing. After init, each frame tilts the
 * point to follow the arc.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace SoccerVR
{
	public class ArchSliderEventPoint : MonoBehaviour, IPointerHoverHandler, IPointerExitHandler
    {
        Vector3 DetailPosition = Vector3.zero;
        [SerializeField]
        GameObject DetailWindow;

        public ArchEventLineWindow.ArchLineTypeEnum type;

        ArchEventLineWindow eventLinewindow;

        public void OnHover(PointerEventData eventData)
        {
            DetailWindow.SetActive(true);
            eventLinewindow.OnHover(eventData, this.transform.position);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            DetailWindow.SetActive(false);
            eventLinewindow.OnPointerExit(eventData);
        }

        public void init(ArchEventLineWindow window)
        {
            eventLinewindow = window;
            // Host details sit 80 units below the point; all others sit 80 above.
            if (type == ArchEventLineWindow.ArchLineTypeEnum.Host)
            {
                DetailPosition = Vector3.up * -80;
                DetailWindow.transform.localPosition = DetailPosition;
            }
            else
            {
                DetailPosition = Vector3.up * 80;
                DetailWindow.transform.localPosition = DetailPosition;
            }
        }

        void Update()
        {
            if (eventLinewindow)
            {
                if (eventLinewindow.OnGazeHoverWindow)
                {
                    // Divides by the point's own X scale so zooming leaves the detail window's
                    // on-screen size and offset unchanged. At scale 2 the window gets scale 0.5
                    // and an offset of ±40.
                    DetailWindow.transform.localScale = Vector3.one * (1 / this.transform.localScale.x);
                    DetailWindow.transform.localPosition = DetailPosition * (1 / this.transform.localScale.x);
                }
                eventLinewindow.ArchSliderCalc.SetAlignCircleTangent(this.transform, 0);
            }
        }
    }
}
