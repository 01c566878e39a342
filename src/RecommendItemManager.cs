/*
 * Shows one recommended publisher in a list. UpdateItemData fills in the name, the fan count and
 * the follow buttons from a SubscribeData, then starts a coroutine that loads the avatar. The two
 * button handlers send a subscribe or unsubscribe request through SubscribeHttpManager. When the
 * request succeeds, they flip the buttons, change the fan count and copy the new isFavorite into
 * RecommendPage's list entries that have the same code. Pointer enter and exit start and stop the
 * scrolling of the name. UpdateItemData must run before either button handler, because both read
 * data_.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RecommendItemManager : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler{

    private SubscribeData data_;
    public Button BookBtn;
    public Button CancelBookBtn;
    public MaskScrollText PublisherName;
    public Text fansCount;//粉丝数量

    public RawImage icon;
    int IsFavoirte;
    public void UpdateItemData(SubscribeData data)
    {
        data_ = data;
        PublisherName.RealText = data_.name;
        fansCount.text = data.fansCount + "粉丝";
        // Only 0 and 1 switch the buttons; any other isFavorite value leaves them as they were.
        if (data_.isFavorite == 1)
        {
            CancelBookBtn.gameObject.SetActive(true);
            BookBtn.gameObject.SetActive(false);
        }
        else if (data_.isFavorite == 0)
        {
            CancelBookBtn.gameObject.SetActive(false);
            BookBtn.gameObject.SetActive(true);
        }
        StartCoroutine(LoadItemTexture(data_.headPic));
    }
    public IEnumerator LoadItemTexture(string url)
    {

        TexureResult result = TextureManager.LoadAsync(url, 256, 256);

        yield return result;
        // If the load fails, the icon keeps its current texture, and only an empty url is logged.
        if (string.IsNullOrEmpty(result.error))
        {
            icon.texture = result.texture;
        }
        else if(url==string.Empty)
        {
            Debug.Log("下载地址为空");
        }
    }
    /// <summary>
    /// 订阅或者取消订阅通知列表
    /// </summary>
    /// <param name="data"></param>
    void Notice(SubscribeData data)
    {
        // Every entry with a matching code is updated, so duplicate entries in the list stay in
        // step with this item.
        for (int i=0;i< RecommendPage.Instance.ReciveRecommendList.Count;i++)
        {
            if(data.code==RecommendPage.Instance.ReciveRecommendList[i].code)
            {
                RecommendPage.Instance.ReciveRecommendList[i].isFavorite = data.isFavorite;
            }
        }
    }
    public void OnBookBtn()
    {
        Debug.Log("data_.code==>" + data_.code);
        // The argument 1 asks to subscribe; the callback changes local state only when it reports
        // success.
        SubscribeHttpManager.Instance.IsSubscribe(data_.code,1, (bool isattent) =>
        {
            if (isattent==true)
            {
                //已关注
                data_.isFavorite = 1;
                CancelBookBtn.gameObject.SetActive(true);
                BookBtn.gameObject.SetActive(false);
                data_.fansCount++;
                fansCount.text = data_.fansCount + "粉丝";
                Notice(data_);
            }
            //点击关注打点
            PagePerStruct item;
            item = new PagePerStruct();
            item.topicPageId = data_.code;
            item.topicName = data_.name;
            SynSingleton<ActivityLogMgr>.Instance.SubScribeClickLog(item);
        }, null);
    }
    public void OnCancleBtn()
    {
        Debug.Log("data_.code==>" + data_.code);
        // Mirrors OnBookBtn with 0: it lowers the count by one and sends no click log.
        SubscribeHttpManager.Instance.IsSubscribe(data_.code,0, (bool isattent) =>
       {
           if (isattent == true)
           {
               //取消关注
               data_.isFavorite = 0;
               CancelBookBtn.gameObject.SetActive(false);
               BookBtn.gameObject.SetActive(true);
               data_.fansCount--;
               fansCount.text = data_.fansCount + "粉丝";
               Notice(data_);
           }
       }, null);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        PublisherName.OnScroll();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PublisherName.OnStopScroll();
    }
}
