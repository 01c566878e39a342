using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.UI;

namespace Warn
{
    /// <summary>
    /// Toast (prefab Prefabs/Items/WarningInfo): shows a message for some seconds, then destroys
    /// itself and calls onHide. A new Show replaces the text of the toast on screen and restarts its
    /// time.
    /// </summary>
    public class UIWarnning : MonoBehaviour
    {
        public Text text;

        private static UIWarnning current;
        private Action hideAction;

        public static void Show(string message, Action onHide = null, float seconds = 3f)
        {
            if (current == null)
            {
                current = UITools.AddChildFromRes(null, ResourceDefine.UI_WARNING_INFO).GetComponent<UIWarnning>();
            }
            current.StopAllCoroutines();
            current.text.text = message;
            current.hideAction = onHide;
            // The toast faces the way the head looks when it opens.
            current.transform.rotation = VrInterface.GetHeadRotation();
            current.gameObject.SetActive(true);
            current.StartCoroutine(current.HideLater(seconds));
        }

        IEnumerator HideLater(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            current = null;
            Destroy(gameObject);
            if (hideAction != null)
            {
                hideAction();
            }
        }
    }
}
