/*
 * UIItem wraps one scroll item's transform together with the Image and Text components found under
 * it at construction, so alpha and visibility can be set on all of them at once.
 * UIScrollViewOperation forwards a speed to UIScrollView3D.Move.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VR_UI_SYSTEM
{
    public class UIItem {
        public Transform _transform;
        public Image[] images;
        public Text[] texts;

        public UIItem(Transform _transform)
        {
            this._transform = _transform;
            // GetComponentsInChildren without includeInactive captures only the components active
            // at this moment. Components activated later are not affected by SetAlpha or enabled.
            images = _transform.GetComponentsInChildren<Image>();
            texts = _transform.GetComponentsInChildren<Text>();
        }

        /// <summary>
        /// Keeps each colour's RGB and replaces only its alpha.
        /// </summary>
        public void SetAlpha(float alpha) {
            for (int i = 0; i < images.Length; i++) {
                images[i].color = new Color(images[i].color.r, images[i].color.g, images[i].color.b, alpha);
            }

            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, alpha);
            }
        }

        public bool enabled
        {
            // The getter reads only the first Image, so an item needs at least one active Image at
            // construction.
            get { return images[0].enabled; }
            set
            {
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].enabled = value;
                }

                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i].enabled = value;
                }
            }
        }
    }

    public class UIScrollViewOperation {
        private UIScrollView3D scrollView;

        public UIScrollViewOperation(UIScrollView3D scrollView) {
            this.scrollView = scrollView;
        }

        public void Move(float Speed) {
            scrollView.Move(Speed);
        }
    }
}
