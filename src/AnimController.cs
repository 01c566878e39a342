/*
 * Starts a batch of DOTween animations once, when the component awakes. Each entry in animList
 * names a target transform, a kind of tween, an end value and a duration. Awake walks the list in
 * order and starts the matching tween on each target. Entries without a target are skipped, and a
 * fade also needs a Renderer with a shared material on the target.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 动画批量播放器，可以单独抽1个出来
/// </summary>
public class AnimController : MonoBehaviour
{

    /// <summary>
    /// Describes one tween. f is the target alpha and pos the target position, Euler angles or
    /// scale, depending on anim; both are set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class AnimControlItem
    {
        public float f;
        public Vector3 pos;
        public float duration;//持续时间
        public float delay;//延迟播放
        public enum AnimName
        {
            TweenMove,
            TweenRotate,
            TweenScale,
            TweenFade,
        }
        public AnimName anim;//播放动画名
        public Transform trans;//播放对象

        /// <summary>
        /// Items built through this constructor start from the values set in Reset, so a new entry
        /// runs for one second towards a zero end value.
        /// </summary>
        public AnimControlItem()
        {
            Reset();
        }

        public void Reset()
        {
            duration = 1f;
            delay = 0f;
            trans = null;
            f = 0f;
            pos = Vector3.zero;
        }
    }


    public AnimControlItem[] animList;


    void Awake()
    {
        // animList must be assigned. Every tween starts in the same frame, one per entry, and they
        // do not wait on each other.
        for (int i = 0; i < animList.Length; ++i)
        {
            Transform tr = animList[i].trans;
            if (null != tr)
            {
                AnimControlItem.AnimName name = animList[i].anim;
                switch (name)
                {
                    case AnimControlItem.AnimName.TweenFade:
                        // A fade tweens the material's alpha to f. A target with no Renderer, or
                        // with no shared material, gets no tween.
                        Renderer r = tr.GetComponent<Renderer>();
                        if (r != null && r.sharedMaterial)
                        {
                            r.sharedMaterial.DOFade(animList[i].f, animList[i].duration);
                        }
                        break;
                    case AnimControlItem.AnimName.TweenMove:
                        tr.DOMove(animList[i].pos, animList[i].duration);
                        break;
                    case AnimControlItem.AnimName.TweenRotate:
                        // pos is read as Euler angles here, e.g. (0, 90, 0) turns the target a
                        // quarter turn around Y.
                        tr.DORotate(animList[i].pos, animList[i].duration);
                        break;
                    case AnimControlItem.AnimName.TweenScale:
                        tr.DOScale(animList[i].pos, animList[i].duration);
                        break;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
