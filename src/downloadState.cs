/*
 * Shows a download's progress and state on a details button by switching from the small normal
 * label to the detailed status text. SetUIUnableDownlaod dims every part to half opacity and makes
 * the button ignore clicks. SetStatue writes the text for each DownloadStatu and falls back to the
 * dimmed look on error.
 */
using UnityEngine;
using UnityEngine.UI;
public class downloadState : MonoBehaviour {
    /// <summary>
    /// 小的下载Text
    /// </summary>
    public Text normalText;
    /// <summary>
    /// 详情页的状态Text
    /// </summary>
    public Text download;
    /// <summary>
    /// 详情界面按鈕
    /// </summary>
    public Image img;
    public Image downloadlogo;
    public GameObject normalState;
	// Use this for initialization
	void Start () {
	
	}
    public void SetUIUnableDownlaod(string text="不可缓存")
    {
        Color c = new Color(1, 1, 1, 0.5f);
        img.color = c;
        img.raycastTarget = false;
        downloadlogo.color = c;
        download.color = c;
        normalText.color = c;
        normalState.SetActive(false);
        download.gameObject.SetActive(true);
        download.text = text;
        
    }
    /// <summary>
    /// 详情设置状态
    /// </summary>
    public void SetStatue(DownloadStatu statu,float process )
    {
        normalState.SetActive(false);
        download.gameObject.SetActive(true);
        img.raycastTarget = false;
        if(statu== DownloadStatu.Loading)
        {
            Debug.Log("Loading");
            // Progress is a 0–1 fraction shown as a whole percent, e.g. 0.456 becomes 46 after
            // "f0" rounding.
            download.text = "缓存中"+(process*100).ToString("f0")+"%";
        }
        else if(statu== DownloadStatu.Complete)
        {
            download.text = "已缓存";
        }
        else if(statu== DownloadStatu.Error)
        {
            Debug.Log("Error");
            // On error the label shows the error text in place of the default, and a warning
            // window is also requested through PayMediaWarningManager.
            SetUIUnableDownlaod("缓存错误");
			Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "缓存错误!", 3);
             

        }
        else if(statu == DownloadStatu.Stop)
        {
            download.text = "暂停缓存";
        }
        else if(statu==DownloadStatu.Wating)
        {
            download.text = "缓存等待中";
        }
    }

}
