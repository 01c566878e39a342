using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.Danmaku
{
    /// <summary>
    /// The content of a chat bubble (UINotifyChat finds it on itself or a child): the sender's
    /// avatar and two text lines, nickname and comment, as children. Alpha follows the depth of
    /// this object once SetupAlphaCtrl has run; when a comment's life is over it fades out to
    /// nothing (the bubble stays active until its owner hides it).
    /// </summary>
    [RequireComponent(typeof(CanvasGroup), typeof(UINotifyAlpha))]
    public class UINotifyChat_Implementation : MonoBehaviour
    {
        public Color selfColor = Color.yellow;
        public Color otherColor = Color.white;
        public float fadeTime = 0.5f;

        private UINotifyAlpha alphaCtrl;
        private RawImage senderIcon;
        private Text nicknameText;
        private Text commentText;
        private bool alphaByDistance;
        private Coroutine lifeRoutine;
        private int notifyCount;

        void Awake()
        {
            alphaCtrl = GetComponent<UINotifyAlpha>();
            senderIcon = AddLine("SenderIcon").AddComponent<RawImage>();
            nicknameText = AddLine("Nickname").AddComponent<Text>();
            commentText = AddLine("Comment").AddComponent<Text>();
        }

        GameObject AddLine(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(transform, false);
            return go;
        }

        /// <summary>
        /// From depth near to far the alpha goes from nearAlpha to farAlpha; near and far must differ.
        /// </summary>
        public void SetupAlphaCtrl(float near, float far, float nearAlpha, float farAlpha)
        {
            alphaCtrl.nearFadeDistance = near;
            alphaCtrl.farFadeDistance = far;
            alphaCtrl.nearFadeAlpha = nearAlpha;
            alphaCtrl.farFadeAlpha = farAlpha;
            alphaByDistance = true;
        }

        /// <summary>
        /// Shows the comment for life seconds (a newer one replaces it and starts its own life). The
        /// user's own comments show the nickname in selfColor. The avatar is left to SetSenderTexture.
        /// </summary>
        public void Notify(string nick, string text, bool fromSelf, float life)
        {
            nicknameText.text = nick;
            nicknameText.color = fromSelf ? selfColor : otherColor;
            commentText.text = text;
            alphaCtrl.ChangeAlpha(alphaByDistance);

            if (lifeRoutine != null)
                StopCoroutine(lifeRoutine);
            lifeRoutine = StartCoroutine(LifeTime(life, ++notifyCount));
        }

        public void SetSenderTexture(Texture2D texture)
        {
            senderIcon.texture = texture;
        }

        IEnumerator LifeTime(float life, int count)
        {
            yield return new WaitForSeconds(life);
            lifeRoutine = null;
            alphaCtrl.DOFadeOut(fadeTime, () =>
            {
                // A comment that came in during the fade is shown again at its own alpha.
                if (count != notifyCount)
                    alphaCtrl.ChangeAlpha(alphaByDistance);
            });
        }
    }
}
