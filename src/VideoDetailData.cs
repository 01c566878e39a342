/*
 * Fills a film's play count, duration, publisher and fan count into UI elements and mirrors the
 * film's download state on a download control.
 */
using UnityEngine;using UnityEngine.UI;
using RallaLia.Data;

public class VideoDetailData : MonoBehaviour
{
    public downloadState downloadUI;
    public PlayCountNum playCount;
    public timeDuration duration;
    
    public Text publisherName;
    public PlayCountNum fansNum;
    public RawImage publisherLogo;
    public ShopWindowData swData;
    private DownloadData downdate;
   void Awake(){
      
    }
    public void SetStartdownlaodState(FilmDetailData fdData)
    {
        // Without detail data or DLDots, the control shows as unavailable and no download lookup
        // is made.
        if (fdData == null || fdData.DLDots == null)
        {
            downloadUI.SetUIUnableDownlaod("不可缓存");
            return;
        }
        // The download is looked up by DisplayName. When one is found, its current status is shown
        // and DownloadUIresponse is attached, so later status changes update the control.
        downdate = DownLoadManager.Instance.GetDownLoadDataByName(fdData.DisplayName);
        if (downdate != null) {
            DownloadUIresponse(downdate.DType);
            downdate.DownLoadStaus = DownloadUIresponse;
        }
    }
    public void videoDataOpen(FilmDetailData fdData)
    {
       
        playCount.count = fdData.PlayCount;
        duration.count = fdData.Duration;
       
        publisherName.text=fdData.PublishName;
        fansNum.count = fdData.FansCount;
        // The publisher picture loads through the GetTexture coroutine, which sets the texture
        // only if loading finished.
        var task=new Task(GetTexture(fdData.HeadPic));
    }
   
    protected System.Collections.IEnumerator GetTexture(string url)
    {
        var result = TextureManager.LoadAsync(url);
       yield return result;
        if (result.isDone)
        {
            publisherLogo.texture = result.texture;
        }
    }
    
    public void download()
    {
      
    }

        private void DownloadUIresponse(DownloadStatu statu)
        {
            // Reads progress from downdate, so it depends on SetStartdownlaodState having set that
            // field; the progress is logged to three decimals.
            Debug.Log("downdate.Process下载进度：" + downdate.Process.ToString("f3"));
            downloadUI.SetStatue(statu, downdate.Process);
        }
}
