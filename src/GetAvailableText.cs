/*
 * Returns a string shortened to fit the width of this object's RectTransform, measuring it with
 * the font of the Text passed in. It keeps the leading characters and appends ellipsisCount dots.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAvailableText : MonoBehaviour
{
    public static GetAvailableText _instance ;
    public string getAvailableText(Text Text,string text="",int ellipsisCount=3)
    {
        string temp = string.Empty;
        // The available width comes from this component's own rect, not from the rect of the Text
        // argument, so the result fits this object whatever the Text's size.
        float textLength = GetComponent<RectTransform>().rect.width;
        float totalWidth = Text.cachedTextGenerator.GetPreferredWidth(text, Text.GetGenerationSettings(new Vector2(0, 1)));
        if (totalWidth > textLength)
        {
            Debug.Log("visible count = " + Text.cachedTextGenerator.characterCountVisible);
            Text.font.RequestCharactersInTexture(text + ".", Text.fontSize, Text.fontStyle);
            CharacterInfo info;
            Text.font.GetCharacterInfo('.', out info, Text.fontSize);

            // Dot space is reserved up front; characters are then added while the running total
            // stays strictly below the width, e.g. width 100 with 15 reserved leaves under 85 for
            // characters.
            float tempWidth = ellipsisCount * info.advance;
            for (int i = 0; i < text.Length; i++)
            {
                Text.font.GetCharacterInfo(text[i], out info, Text.fontSize);
                if (tempWidth + info.advance < textLength)
                {
                    tempWidth += info.advance;
                    temp += text[i];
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
            // A string whose preferred width already fits is returned as is, without dots.
            temp = text;
        }
        return temp;
    }
    
}
