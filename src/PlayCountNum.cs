using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a count (plays, fans): below 10000 as is, then in 万 with one decimal, e.g. 12345 gives
/// "1.2万", and from 10000000 in 千万, e.g. 25000000 gives "2.5千万".
/// </summary>
public class PlayCountNum : MonoBehaviour
{
    public Text Textshow;

    private int mcount;

    public int count
    {
        get
        {
            return mcount;
        }
        set
        {
            mcount = value;
            if (mcount < 10000)
            {
                Textshow.text = mcount.ToString();
            }
            else if (mcount < 10000000)
            {
                Textshow.text = System.Math.Round(mcount / 10000f, 1) + "万";
            }
            else
            {
                Textshow.text = System.Math.Round(mcount / 10000000f, 1) + "千万";
            }
        }
    }
}
