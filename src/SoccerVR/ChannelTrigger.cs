/*
 * A UI hotspot bound to one camera slot. Init hides it when the current scene's FootballCameraSlot
 * lacks that slot. Hovering starts its sprite animation and leaving stops it. A click hands the
 * trigger itself to whatever is subscribed to clickEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SoccerVR
{
    public class ChannelTrigger : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public VisualBackgroundType CameraSlot
        {
            get { return cameraSlot; }
        }
        [SerializeField] private VisualBackgroundType cameraSlot;

        public Action<ChannelTrigger> clickEvent;

        [SerializeField] private SpriteAnimation anim;

        [SerializeField] private Image targetSprite;

        public void Init()
        {
            // Needs the current scene to provide a FootballCameraSlot; the object stays active
            // only when the slot exists.
            bool exist = SceneManager.CurScene.Get<FootballCameraSlot>().ExistSlots(cameraSlot);
            gameObject.SetActive(exist);
        }

        public void ChangeStateSprite(Sprite s)
        {
            // overrideSprite changes what is drawn while leaving Image.sprite as it is.
            targetSprite.overrideSprite = s;
        }

        #region IPointerClickHandler 实现

        public void OnPointerClick(PointerEventData eventData)
        {
            // With no subscriber, the click is ignored.
            if (clickEvent != null)
                clickEvent(this);
        }

        #endregion


        #region IPointerEnterHandler 实现

        public void OnPointerEnter(PointerEventData eventData)
        {
            anim.Play();
        }

        #endregion

        #region IPointerExitHandler 实现

        public void OnPointerExit(PointerEventData eventData)
        {
            anim.Stop();
        }
        #endregion
    }
}
