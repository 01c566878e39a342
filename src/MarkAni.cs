/*
 * Shows a blinking marker placed just past the end of a Text. Awake builds an endless fade tween,
 * and ShowOrHide plays or pauses it. textmarkMove sums the glyph advances of the text and sets the
 * marker's x to its start position plus that width plus an 8-unit offset. SetMark first sets the
 * marker's y and the target text, then runs the same measurement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RallaLia;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MarkAni : MonoBehaviour {
    public Image m_Mark;
    private Tweener m_MarkTween;
    public Text text;
    public RectTransform markPos;
    [HideInInspector]
    private float startPos = -268f;
    private float OffsetPos = 8f;

    private float scale = 1;

    void Awake()
    {
        // The tween fades to 0 over 0.6 seconds and back, and a loop count of -1 repeats it
        // without end.
        m_MarkTween = m_Mark.DOFade(0, 0.6f);
        m_MarkTween.SetLoops(-1, LoopType.Yoyo);
    }

    void Start()
    {
        // The marker's x from the layout replaces the -268 default, so later moves are measured
        // from where it first sits.
        startPos = markPos.anchoredPosition.x;
    }

    public void ShowOrHide(bool isShow)
    {
        if(isShow)
        {
            // The mark is set to opaque black before play, so it comes back fully visible after
            // being hidden.
            m_Mark.color = new Color(0, 0, 0, 1);
            m_MarkTween.Play();
        }
        else
        {
            m_MarkTween.Pause();
            m_Mark.color = new Color(0, 0, 0, 0);
        }
    }

    public void markMove()
    {
        StartCoroutine(textmarkMove(scale));
    }

    public IEnumerator textmarkMove(float scale)
    {
        if (!text)
        {
            Debug.Log("There is no Text assigned in the TextMark class");
            yield break;
        }
        else
        {
            yield return null;
            Font myFont;
            myFont = text.font;
            // Requesting the characters first makes the glyph info available to GetCharacterInfo
            // at this size and style.
            myFont.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo = new CharacterInfo();
            char[] arr = text.text.ToCharArray();
            int totalLength = 0;
            foreach (char c in arr)
            {
                myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);
                totalLength += characterInfo.advance;
            }
            scale = text.transform.localScale.x;
            // Three glyphs with an advance of 10 each and a start of -268 give x = -268 + 30 + 8 =
            // -230.
            markPos.anchoredPosition = new Vector2(startPos + totalLength + OffsetPos, markPos.anchoredPosition.y);
        }
    }

    public void SetMark(float posY, Text textnew)
    {
        markPos.anchoredPosition = new Vector2(markPos.anchoredPosition.x, posY);
        text = textnew;
        StartCoroutine(textmarkMove(scale));
    }

    
}
