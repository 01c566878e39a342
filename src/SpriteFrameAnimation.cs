using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame-by-frame sprite animation on the Image of this object. PlayReverse shows the frames from
/// the last to the first, one every frameTime seconds, and stays on the first.
/// </summary>
[RequireComponent(typeof(Image))]
public class SpriteFrameAnimation : MonoBehaviour
{
    public List<Sprite> frames;
    public float frameTime = 0.05f;

    public void PlayReverse()
    {
        StopAllCoroutines();
        StartCoroutine(PlayFramesReverse());
    }

    IEnumerator PlayFramesReverse()
    {
        Image image = GetComponent<Image>();
        for (int i = frames.Count - 1; i >= 0; i--)
        {
            image.sprite = frames[i];
            yield return new WaitForSeconds(frameTime);
        }
    }
}
