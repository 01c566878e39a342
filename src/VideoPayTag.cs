/*
 * Declares the corner-badge kinds and a badge component that restyles itself whenever its kind is
 * assigned. The VideoCornerType setter stores the value, then sets the background colour, label
 * text and background width together, so callers only assign the enum. tagBgImage and tagText must
 * be wired up before any styled kind is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public enum CornerType
{
    None,
    AlreadyBuy,         // 已购买
    CompilationPay,     // 付费合集
    ProgramPackagePay,  //付费节目包
    ProgramPay,         // 付费节目
    DynamicProgram,     // 互动剧
}

public class VideoPayTag : MonoBehaviour {

    public Color needPayColor;
    public Color alreadyPayColor;
    public Image tagBgImage;
    public Text tagText;

    private CornerType mVideoCornerType;
    public CornerType VideoCornerType{
        get{
            return mVideoCornerType;
        }
        // Paid kinds use needPayColor, while the bought and interactive kinds use alreadyPayColor.
        // Widths grow with label length: 56 for the three-character labels, 67 for four and 84 for
        // five, all 24 high. None matches no case, so assigning it keeps the previous look.
        set{
            mVideoCornerType = value;
            switch (mVideoCornerType){
                case CornerType.AlreadyBuy:
                    tagBgImage.color = alreadyPayColor;
                    tagText.text = "已购买";
                    tagBgImage.rectTransform.sizeDelta = new Vector2(56f, 24);
                    break;
                case CornerType.CompilationPay:
                    tagBgImage.color = needPayColor;
                    tagText.text = "付费合集";
                    tagBgImage.rectTransform.sizeDelta = new Vector2(67f, 24);
                    break;
                case CornerType.ProgramPackagePay:
                    tagBgImage.color = needPayColor;
                    tagText.text = "付费节目包";
                    tagBgImage.rectTransform.sizeDelta = new Vector2(84f, 24);
                    break;
                case CornerType.ProgramPay:
                    tagBgImage.color = needPayColor;
                    tagText.text = "付费节目";
                    tagBgImage.rectTransform.sizeDelta = new Vector2(67f, 24);
                    break;
                case CornerType.DynamicProgram:
                    tagBgImage.color = alreadyPayColor;
                    tagText.text = "互动剧";
                    tagBgImage.rectTransform.sizeDelta = new Vector2(56f, 24);
                    break;
            }
        }
    }
}
