using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using Mivetix.Seldador;

/// <summary>
/// 搜索页 (panel_search): a title search whose results are tiles (play, detail), and the words
/// searched before, newest first, to search again. The words are kept in the PlayerPrefs.
/// </summary>
public class SearchPageView : UITransitionView
{
    private const string HistoryKey = "SearchHistoryWords";
    private const int MaxHistoryCount = 10;

    public InputField searchInput;
    public HistoryList historyList;
    public ListDataRenderer resultRender;
    public GameObject emptyTip;

    private List<string> words = new List<string>();

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        string saved = PlayerPrefs.GetString(HistoryKey, string.Empty);
        words = new List<string>(saved.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        // The rows take the action when they are made, so it is set first.
        historyList.m_SearchAction = Search;
        historyList.SetData(words);
        emptyTip.SetActive(false);
    }

    /// <summary>
    /// 搜索按钮
    /// </summary>
    public void OnClickSearch()
    {
        Search(searchInput.text);
    }

    /// <summary>
    /// Searches word (trimmed; nothing for an empty one) and puts it first in the history.
    /// </summary>
    private void Search(string word)
    {
        word = word == null ? string.Empty : word.Trim();
        if (word.Length == 0)
        {
            return;
        }
        searchInput.text = word;
        words.Remove(word);
        words.Insert(0, word);
        if (words.Count > MaxHistoryCount)
        {
            words.RemoveRange(MaxHistoryCount, words.Count - MaxHistoryCount);
        }
        PlayerPrefs.SetString(HistoryKey, string.Join("\n", words.ToArray()));
        historyList.SetData(words);

        NetTools.DoWithDetecteNetStatus(() =>
        {
            int stamp = GlobalUI.ShowWaiting();
            SmurfsHttpInterface.Instance.GetSearchInfo(word, jd =>
            {
                GlobalUI.HideWaiting(stamp);
                WData results = new WData();
                JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
                JsonData content = data != null && JsonDataExt.ContainsKey(data, "content") ? data["content"] : null;
                for (int i = 0; content != null && i < content.Count; i++)
                {
                    SearchWData item = new SearchWData();
                    item.ParseJson(content[i]);
                    item.ContainerName = word;
                    results.AddWData(item);
                }
                resultRender.SetListData(results);
                emptyTip.SetActive(results.Count == 0);
            }, error =>
            {
                GlobalUI.HideWaiting(stamp);
                NetTools.NetErrorWithTryAgain(() => Search(word));
            });
        });
    }
}
