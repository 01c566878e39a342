/*
 * Displays a second count as minutes and seconds whenever count is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class timeDuration : MonoBehaviour {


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
            int seconds = mcount % 60;
            int minute = mcount / 60;
            string c = string.Empty;
            // Zero parts are left out, e.g. 125 gives 2分5秒, 120 gives 2分 and 0 gives an empty
            // label.
            if (minute != 0)
            {
                c +=minute+ "分";
            }
            if (seconds != 0)
            {
                c +=  seconds + "秒";
            }
            Textshow.text = c;
        }
    }
    public Text Textshow;
}
