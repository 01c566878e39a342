/*
 * Shows a waiting indicator built from a prefab placed under the UI view root. Show reuses an
 * existing panel, even a hidden one, or creates a new one, then moves it to the front and
 * activates it. Hide only deactivates the panel. While the panel is active, the Rotate coroutine
 * spins the image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.UI;

namespace Http
{
    public class HttpWaitting : MonoBehaviour
    {
        public Image image;
        /// <summary>
        /// One yield instruction is cached and reused by every step of the loop.
        /// </summary>
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        const string PREFAB_PATH = "Prefabs/Dialogs/WaittingPanel";

        private void OnEnable()
        {
            // Deactivating the object stops its coroutines, so every Show after a Hide starts a
            // fresh loop here.
            StartCoroutine(Rotate());
        }

        private IEnumerator Rotate()
        {
            while (true)
            {
                yield return wait;
                // Turns -45 degrees every 0.1 seconds, so eight steps make a full turn in about
                // 0.8 seconds.
                image.transform.Rotate(Vector3.forward, -45);
            }
        }

        public static void Show()
        {
            var obj = GetPanel();
            if (!obj)
            {
                obj = CreatePanel();
            }

            // The last sibling is drawn above the other children of the view root.
            obj.transform.SetAsLastSibling();
            obj.gameObject.SetActive(true);
        }

        public static void Hide()
        {
            var obj = GetPanel();
            if (obj)
            {
                obj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Searches inactive children too, so a hidden panel is found and reused here.
        /// </summary>
        protected static HttpWaitting GetPanel()
        {
            if (ContextManager.Instance.ViewRoot())
            {
                var objs = ContextManager.Instance.ViewRoot().GetComponentsInChildren<HttpWaitting>(true);
                if (objs != null && objs.Length > 0)
                {
                    return objs[0];
                }
            }

            return null;
        }

        protected static HttpWaitting CreatePanel()
        {
            if (ContextManager.Instance.ViewRoot())
            {
                GameObject obj = UITools.AddChild(ContextManager.Instance.ViewRoot().gameObject, VRResourceManager.Instance.Load(ResourceDefine.WaitingPanel) as GameObject);
                obj.name = "WattingPanel";
                obj.transform.SetAsLastSibling();
                return obj.GetComponent<HttpWaitting>();
            }

            return null;
        }
    }
}
