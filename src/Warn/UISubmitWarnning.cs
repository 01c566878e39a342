/*
 * Shows a confirm/cancel warning panel in VR, turned to the head's direction, and reports the
 * choice through NotificationCenter. Show finds the panel object by name or loads it from
 * resources, sets its message and button labels, opens the reticle and stores the notification id
 * that the buttons post to. Enabling the panel starts a five-second timer that cancels it; either
 * button posts its result, then Hide closes the reticle and destroys the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.UI;

namespace Warn
{
    public class UISubmitWarnning : MonoBehaviour
    {
        /// <summary>
        /// Static, so the id set by the latest Show is the one every panel posts to; a call with -1
        /// keeps the previous id.
        /// </summary>
        static int notificationHashcode;
        public Button submitButton;
        public Button cancelButton;
        public Text wait_text;

        public static UISubmitWarnning instance = null;

        private static WaitForSeconds wait = new WaitForSeconds(3);
        /// <summary>
        /// When true, Update turns this panel to the current head rotation every frame.
        /// </summary>
        public static bool follow = false;

        public UISubmitWarnning() { }

        public static UISubmitWarnning GetInstence()
        {
            if (instance == null)
            {
                instance = new UISubmitWarnning();
            }
            return instance;
        }
        public void Update()
        {
            if (follow)
            {
                Quaternion rt = RallaLia.VrInterface.GetHeadRotation();
                transform.localRotation = rt;
            }
        }
        /// <param name="message">消息内容</param>
        public void Show(string message, int notification = -1, float Z = 299f, float scale = 1f, bool followHead = false, string submitBtnTxt = "确 定", string cancelBtnTxt = "取 消")
        {
            // Works on the panel named WarningSubmitInfo, not on this instance, creating one when
            // none is found.
            UISubmitWarnning Tips = UISubmitWarnning.GetPanel();
            if (!Tips) { Tips = UISubmitWarnning.CreatePanel(); }
            Tips.gameObject.SetActive(true);
            Text text = Tips.transform.FindChild("Bg").transform.FindChild("Text").GetComponentInChildren<Text>();

            text.text = message;

            // Fixed placement of the Bg child: 4.8 units ahead on its local z axis and scaled to
            // 0.007.
            Tips.FindChild("Bg").GetComponent<RectTransform>().localPosition = new Vector3(0f, 0.05f, 4.8f);
            Tips.FindChild("Bg").transform.localScale = new Vector3(0.007f, 0.007f, 0.007f);

            if (notification != -1)
            {
                // For an int, GetHashCode returns the value itself, so the stored id equals
                // notification.
                notificationHashcode = notification.GetHashCode();
            }

            MovieMgr.Instance.CurrentUserData.recticle.OpenRecticle();
            Tips.transform.FindChild("Bg").transform.FindChild("SubmitButton").GetComponentInChildren<Text>().text = submitBtnTxt;
            Tips.transform.FindChild("Bg").transform.FindChild("CancelButton").GetComponentInChildren<Text>().text = cancelBtnTxt;
            // The panel faces the way the head points when Show runs.
            Tips.transform.rotation = RallaLia.VrInterface.GetHeadRotation();
        }

        void OnEnable()
        {
            StartCoroutine(AutoHide());
        }

        /// <summary>
        /// Five seconds after enabling, the panel cancels itself, posting the cancel result as if
        /// the user had tapped cancel.
        /// </summary>
        IEnumerator AutoHide()
        {
            Debug.Log("自动取消");
            float wait_time = 5;
            yield return new WaitForSeconds(wait_time);
            OnCancelButtonClicked();
        }

        IEnumerator ShowText()
        {
            int wait_time = 5;
            for (int i = wait_time; i > 0; --i)
            {
                wait_text.text = "沉默了（" + i + "）s后，还是参与一下吧";
                yield return new WaitForSeconds(1);

            }
            OnSubmitButtonClicked();
        }
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        public void OnSubmitButtonClicked()
        {
            // Both buttons post a two-string array; the second string is 1 for submit and 0 for
            // cancel, so observers tell them apart by it.
            string[] strarrs = { (0).ToString() + string.Empty, (1).ToString() + string.Empty };
            NotificationCenter.GetInstance().PostNotification(UISubmitWarnning.notificationHashcode, strarrs);
            Hide();
        }
        void OnDestroy()
        {
            UIFullScreenMask.Hide();
        }
        /// <summary>
        /// The full-screen mask is hidden whenever the panel is disabled or destroyed.
        /// </summary>
        void OnDisable()
        {
            UIFullScreenMask.Hide();
        }
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        public void OnCancelButtonClicked()
        {
            string[] strarrs = { (0).ToString() + string.Empty, (0).ToString() + string.Empty };
            NotificationCenter.GetInstance().PostNotification(UISubmitWarnning.notificationHashcode, strarrs);
            Hide();
        }

        /// <summary>
        /// Static and name-based: it closes the reticle and destroys whichever WarningSubmitInfo
        /// panel it finds, whether or not it is called on that panel.
        /// </summary>
        public static void Hide()
        {
            MovieMgr.Instance.CurrentUserData.recticle.CloseRecticle();
            UISubmitWarnning panel = GetPanel();
            if (panel)
            {
                GameObject.Destroy(panel.gameObject);
            }
        }
        protected static UISubmitWarnning GetPanel()
        {
            GameObject obj = GameObject.Find("WarningSubmitInfo");
            if (obj != null)
            {
                return obj.GetComponent<UISubmitWarnning>();
            }
            else
                return null;
        }
        /// <summary>
        /// Loads the panel from resources with no parent and moves it to the last sibling position.
        /// </summary>
        protected static UISubmitWarnning CreatePanel()
        {
            GameObject panel = UITools.AddChildFromRes(null, AutoResourceDefine.WarningSubmitInfo);

            panel.transform.SetAsLastSibling();
            return panel.GetComponent<UISubmitWarnning>();
        }
    }

}
