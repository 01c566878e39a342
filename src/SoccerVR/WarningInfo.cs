using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
    /// <summary>
    /// A notice box (prefab Prefabs\WarnInfo): children Title and Text (Texts) and Close (a
    /// Button). It fades in over fadeTime seconds; Close hides it and calls onClose.
    /// </summary>
    public class WarningInfo : MonoBehaviour
    {
        private Action onClose;
        private bool wired;

        public void SetMessageBoxShow(string title, string text, float fadeTime, Action onClose)
        {
            this.onClose = onClose;
            transform.Find("Title").GetComponent<Text>().text = title;
            transform.Find("Text").GetComponent<Text>().text = text;
            if (!wired)
            {
                wired = true;
                transform.Find("Close").GetComponent<Button>().onClick.AddListener(Close);
            }
            gameObject.SetActive(true);
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = 0f;
            group.DOFade(1f, fadeTime);
        }

        private void Close()
        {
            gameObject.SetActive(false);
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
