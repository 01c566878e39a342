/*
 * Shows one chat notification: Notify activates and positions the object, starts loading the
 * sender's avatar texture in a coroutine, and passes nickname, comments, sender flag and lifespan
 * to a child implementation component that handles display and alpha control. Start hides the
 * object when it first becomes active, and disabling it runs the avatar cancel step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace RallaLia.Danmaku
{
    public class UINotifyChat : MonoBehaviour
    {
        /// <summary>
        /// Found among the children in Awake, so Notify and SetAlphaParameters need that component
        /// present in the hierarchy.
        /// </summary>
        private UINotifyChat_Implementation implementation;
        private string avatar;

        void Awake()
        {
            implementation = GetComponentInChildren<UINotifyChat_Implementation>();
        }

        void Start()
        {
            gameObject.SetActive(false);
        }

        void OnDisable()
        {
            cancelSenderIcon();
        }

        public void SetAlphaParameters(float nearDistance, float farDistance, float nearAlphaValue, float farAlphaValue)
        {
            implementation.SetupAlphaCtrl(nearDistance, farDistance, nearAlphaValue, farAlphaValue);
        }

        public void Notify(Vector3 position, DanmakuReceiveData message, bool fromSelf, float lifespan = 3f)
        {
            gameObject.SetActive(true);
            transform.localPosition = position;
            getSenderIcon(message.avatar);
            implementation.Notify(message.nickname, message.comments, fromSelf, lifespan);
        }

        void getSenderIcon(string avatar)
        {
            // A null or empty avatar starts no load and leaves the stored avatar unchanged.
            if(!string.IsNullOrEmpty(avatar))
            {
                this.avatar = avatar;
                StartCoroutine(GetSenderIcon(avatar));
            }
        }

        protected IEnumerator GetSenderIcon(string url)
        {
            var r = TextureManager.LoadAsync(url, 256, 256);
            yield return r;
            // The texture is handed on only if the load request reports done after the yield.
            if(r.isDone)
            {
                implementation.SetSenderTexture((Texture2D)r.texture);
            }
        }

        void getSenderIconCallback(object texture2D)
        {
            if (texture2D != null)
            {
                implementation.SetSenderTexture(texture2D as Texture2D);
            }
        }

        void cancelSenderIcon()
        {
            if(!string.IsNullOrEmpty(avatar))
            {
                StopCoroutine(GetSenderIcon(avatar));
                avatar = null;
            }
        }
    }
}
