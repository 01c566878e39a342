/*
 * Shows a TV series. Open casts the data set by InitData to TVPlayData, so InitData must run
 * first, and fills the image, title and brief. It then builds one range button for every 18
 * episodes. Clicking a range replaces the episode buttons with one button per episode in that
 * range. Each episode button plays the matching drama entry through MovieMgr when it has a URL.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TVDetailPanel : BasePanel
{
    [SerializeField]
	public WebImage tvImage;
    [SerializeField]
    public Text tvTitle;
    [SerializeField]
	public Text tvBrief;
    [SerializeField]
    public Transform episodeIndex;
    [SerializeField]
	public GameObject bigIndexBtn;
    [SerializeField]
    public Transform episodes;
    [SerializeField]
	public GameObject singleBtn;

	private int totalEpisode;

	/// <summary>
	/// Buttons made for the current ranges and episodes; each rebuild destroys these before
	/// creating new ones.
	/// </summary>
	private List<GameObject> bigIndexs = new List<GameObject>();
	private List<GameObject> singleIndexs = new List<GameObject>();


	private TVPlayData tvData{
		get;
		set;
	}

	public override BasePanel InitData (WData d)
    {
		panelData = d;
        return this;
    }

	public override void Open (int pageNum=1,bool justRefresh=false)
    {	
		Reset ();
		tvData = panelData as TVPlayData;
		totalEpisode = tvData.TotleEpisode;
		tvImage.ImageUrl = tvData.BgPic;
		tvTitle.text = tvData.DisplayName;
		tvBrief.text = tvData.Description;
		InitBigIndex ();
    }

	protected override void Reset ()
	{
		totalEpisode = 0;
		tvImage.ImageUrl = null;
		tvTitle.text = string.Empty;
		tvBrief.text = string.Empty;
	}

	private void InitBigIndex()
	{
		for (int i = 0; i < bigIndexs.Count; i++) {
			Destroy (bigIndexs [i]);
		}
		bigIndexs.Clear ();

		// Ceiling division gives the range count: 40 episodes make 3 buttons labelled 1-18, 19-36
		// and 37-40.
		for (int i = 0; i < Mathf.CeilToInt (totalEpisode /18.0f); i++) {
			GameObject go = Instantiate (bigIndexBtn, episodeIndex, false);
			bigIndexs.Add (go);
			go.SetActive (true);
			// min and max are declared in each iteration, so each click listener keeps its own
			// range.
			int min = 0;
			int max = 0;
			if ((i + 1) * 18 <= totalEpisode) {
				min = i * 18 + 1;
				max = i * 18 + 18;
			} else {
				min = i * 18 + 1;
				max = totalEpisode;
			}
			go.GetComponentInChildren<Text> ().text = min+"-"+max;
			var entry = new EventTrigger.Entry ();
			entry.eventID = EventTriggerType.PointerClick;
			entry.callback.AddListener ((BaseEventData bd) => {
				OpenEpisodeListView(min,max);
			});
			go.GetComponent<EventTrigger> ().triggers.Add (entry);

			// Clicking the first range in code shows its episodes as soon as the panel opens.
			if (i == 0)
				go.GetComponent<EventTrigger> ().OnPointerClick (null);
		}
	}

	private void OpenEpisodeListView(int min,int max)
	{
		for (int i = 0; i < singleIndexs.Count; i++) {
			Destroy (singleIndexs [i]);
		}
		singleIndexs.Clear ();

		for (int i = min; i <= max; i++) {			
			GameObject go = Instantiate (singleBtn,episodes, false);
			singleIndexs.Add (go);
			go.SetActive (true);
			go.GetComponentInChildren<Text> ().text = i.ToString();
			// Labels are 1-based and drama entries 0-based. idx is a copy made in each iteration,
			// so each button plays its own episode.
			int idx = i - 1;
			go.GetComponent<Button> ().onClick.AddListener (()=> {
				VideoDetail videoDetail = (tvData.GetDrama [idx] as DramaItem).GetDetail();
				if(videoDetail.Url!=null)
					SynSingleton<MovieMgr>.Instance.PlayVideo(videoDetail);
			});
		}
	}


	public void PlayInOrder()
	{
		// Plays drama entry 0 under the same Url check as the episode buttons.
		VideoDetail videoDetail = (tvData.GetDrama [0] as DramaItem).GetDetail();
		if(videoDetail.Url!=null)
			SynSingleton<MovieMgr>.Instance.PlayVideo(videoDetail);
	}
}
