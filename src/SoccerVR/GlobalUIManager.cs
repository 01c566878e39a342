using System;
using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's one dialog, kept across scenes: the prefab Prefabs\GlobalDialog with the
    /// children Message (Text), OK and Cancel (Buttons, each with a Text) and Icon (one child per
    /// GlobalUIIcon). A new Show replaces the dialog that is open.
    /// </summary>
    public class GlobalUIManager : VRSingleton<GlobalUIManager>
    {
        private GameObject dialog;

        /// <summary>
        /// Either button closes the dialog, then runs its action. Cancel shows only with an action;
        /// an empty button text keeps the prefab's.
        /// </summary>
        public void Show(string msg, Action ok, Action cancel, string okText = "", string cancelText = "", GlobalUIIcon icon = GlobalUIIcon.None)
        {
            Close();
            Debug.Log("[GlobalUIManager] " + msg);
            dialog = UITools.AddChild(gameObject, AssetManager.Load<GameObject>("Prefabs\\GlobalDialog"));
            dialog.transform.Find("Message").GetComponent<Text>().text = msg;
            SetButton("OK", okText, ok);
            SetButton("Cancel", cancelText, cancel).SetActive(cancel != null);
            Transform icons = dialog.transform.Find("Icon");
            foreach (GlobalUIIcon i in Enum.GetValues(typeof(GlobalUIIcon)))
            {
                if (i != GlobalUIIcon.None)
                {
                    icons.Find(i.ToString()).gameObject.SetActive(i == icon);
                }
            }
        }

        private GameObject SetButton(string name, string text, Action action)
        {
            Transform button = dialog.transform.Find(name);
            if (!string.IsNullOrEmpty(text))
            {
                button.Find("Text").GetComponent<Text>().text = text;
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                Close();
                if (action != null)
                {
                    action();
                }
            });
            return button.gameObject;
        }

        private void Close()
        {
            if (dialog != null)
            {
                Destroy(dialog);
                dialog = null;
            }
        }
    }
}
