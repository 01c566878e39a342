/*
 * A Text component that can shorten any string assigned to it so it fits the width of its
 * RectTransform. When shortened, it keeps the leading characters and ends with ellipsisCount dots.
 * When ellipsisEnable is off, the string is passed through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 满了自动加…
/// </summary>
public class EllipsisText : Text
{
    public bool ellipsisEnable;
    public int ellipsisCount = 3;
    private string realtext = string.Empty;
    public string realText { get { return realtext; } }

    public override string text
    {
        get
        {
            return base.text;
        }
        set
        {
            if (ellipsisEnable)
            {
                string temp = string.Empty;
                // The string's full preferred width, measured with pivot (0,1), is compared with
                // the width of the rect to decide whether any trimming is needed.
                float textLength = GetComponent<RectTransform>().rect.width;
                float totalWidth = cachedTextGenerator.GetPreferredWidth(value, GetGenerationSettings(new Vector2(0, 1)));

                if (totalWidth > textLength)
                {
                    // The glyphs must be in the font texture before GetCharacterInfo can report
                    // their advances, and the dot is added because the string may not contain one.
                    font.RequestCharactersInTexture(value + ".", fontSize, fontStyle);
                    CharacterInfo info;
                    font.GetCharacterInfo('.', out info, fontSize);

                    // Room for the dots is reserved first. For example, with a dot advance of 5
                    // and a count of 3, 15 units are taken before any character is counted.
                    float tempWidth = ellipsisCount * info.advance;
                    for (int i = 0; i < value.Length; i++)
                    {
                        font.GetCharacterInfo(value[i], out info, fontSize);
                        // The comparison is strict, and the loop stops at the first character that
                        // does not fit, so no later, narrower character is tried; if every
                        // character fits, no dots are appended.
                        if (tempWidth + info.advance < textLength)
                        {
                            tempWidth += info.advance;
                            temp += value[i];
                        }
                        else
                        {
                            for (int j = 0; j < ellipsisCount; j++)
                            {
                                temp += ".";
                            }
                            break;
                        }
                    }
                }
                else
                {
                    temp = value;
                }
                base.text = temp;
            }
            else
            {
                base.text = value;
            }
        }
    }
}
