using UnityEngine.UI;
using UnityEngine;
using System.Collections;


/// <summary>
/// to instruct the mark of  InputField  , control the blink and position set,color set etcetera.
/// </summary>
public class TextMark : MonoBehaviour
{
    [HideInInspector]
    float startPos = -268f;
    /// <summary>
    /// The coroutine's parameter shadows this field, so assigning it inside the coroutine leaves
    /// the field at 1.
    /// </summary>
    float scale = 1f;

    public static TextMark _instance;
    // the text the mark follows
    public Text text;
    // the mark that is placed behind the text
    public RectTransform markPos;

    void Start()
    {
        _instance = this;
        startPos =  markPos.anchoredPosition.x;
    }
    /// <summary>
    /// control the mark according to the string it behind
    /// </summary>
    public void markMove()
    {
        StartCoroutine(textmarkMove( scale));
    }
    public IEnumerator textmarkMove( float scale)
    {

        if (!text)
        {
            print("There is no Text assigned in the TextMark class");
            yield break;
        }
        // Waits one frame so the text is measured as it stands on the next frame.
        yield return null;
        Font myFont = text.font;
        // Glyphs must be in the font texture before GetCharacterInfo returns their metrics.
        myFont.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = text.text.ToCharArray();
        

        int totalLength = 0;
        foreach (char c in arr)
        {
            myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);
            // The summed advances give the text width. Three glyphs of advance 20 give 60, and at
            // scale 0.5 the mark sits at startPos + 30.
            totalLength += characterInfo.advance;
        }
        scale = text.transform.localScale.x;
        // Only x moves; y stays as set by SetMark.
        markPos.anchoredPosition = new Vector2(startPos + totalLength * scale, markPos.anchoredPosition.y);
    }

    /// <summary>
    /// Moves the caret to another field's row, then re-measures against that field's text.
    /// </summary>
    public void SetMark(float posY,Text textnew)
    {
        markPos.anchoredPosition = new Vector2(markPos.anchoredPosition.x, posY);
        text = textnew;
        StartCoroutine(textmarkMove(scale));

    }
}
