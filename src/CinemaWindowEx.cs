/*
 * Drives the cinema's main control bar: it shows the movie title, opens and closes the settings
 * panels through CinemaSetting, and tracks which control button is active. Notifications set the
 * title, hide the settings when play starts, toggle the comment button and reset the active button
 * on mouse-in. Each settings click is debounced through the shared TimeManager key "Setting". It
 * then either closes the panels, when its button is already active, or opens its panel and colours
 * its button through the alpha of its normal colour. Enabling the bar slides it in and registers
 * it with the reticle manager; disabling it unregisters it and calls CloseCB.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Mivetix;
using Google.ProtocolBuffers;
using RallaLia.Danmaku;

/// <summary>
/// 主窗口
/// </summary>
public class CinemaWindowEx : MonoBehaviour
{
	public delegate void CloseCallBack();
	public delegate void OpenCallBack();

	/// <summary>
	/// Optional callbacks that ExecCB invokes, each only when it is set.
	/// </summary>
	public CloseCallBack CloseCB;
	public OpenCallBack OpenCB;

	/// <summary>
	/// 设置控制窗口  对应场控按钮
	/// 0:声音  1：影片质量  2：弹幕  3：闪屏？  4.画面设置
	/// </summary>
	public CinemaSetting settingWindow;
	/// <summary>
	/// 影院主窗口，设置off/on
	/// </summary>
	public GameObject mainWindow;
	/// <summary>
	/// 影片片名控件，设置影片片名
	/// </summary>
	public Text movieTitle;
	/// <summary>
	/// 错误提示窗口控制脚本
	/// </summary>
	public CinemaErrorWindowEx errorScript;
	/// <summary>
	/// 场控按钮0:声音设置 1:超清设置 2：弹幕设置 3：左右眼切换设置 4：画面设置
	/// </summary>
 	public Button[] btns;

	public GameObject MovieInfo;
	
	/// <summary>
	/// 1 means sound, 2 means quality, 3 means comments and 4 means picture settings. It is reset to
	/// 0 on mouse-in, on start of play and whenever a panel is closed.
	/// </summary>
	uint btnIndex;
	bool isCommentOn = false;
	bool bInteract = false;
	bool bIgnored = true;

	// Use this for initialization
	void Awake()
	{
	    NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_START_TITLE, SetMovieInfo);
	    NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_MOVIE_START,StartPlay);
	    NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_DANMU_OPEN, ProcessCommentCB);
		NotificationCenter.GetInstance().AddObsever(NotificationDefine.CINEMA_ON_MOUSE_IN, OnMouseIn);
		NotificationCenter.GetInstance().AddObsever(NotificationDefine.CINEMA_ON_MOUSE_OUT, OnMouseOut);
		btnIndex = 0;
	}
	
	void Start()
	{
		if(SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentSourceMode != SourceMode.SM_OFFLINE)
		{
		}
	}

	void ProcessCommentCB(object x)
	{
		// The payload is unboxed as a bool, so any other type throws. True shows the comment
		// button and makes it the active button. False hides the button, first clearing btnIndex
		// when a DanmakuController exists.
		bool flag = (bool)x;
		if(flag)
		{
			btns[2].gameObject.SetActive(true);
			isCommentOn = true;
			ChangeBtnState(2);
		   return;	
		} 
		if (Singleton<DanmakuController>.Instance != null) 
		{
			OnCloseCommet ();
		}

		isCommentOn = false;
		btns [2].gameObject.SetActive (false);
	}

    /// <summary>
    /// 隐藏主菜单UI
    /// </summary>
    /// <param name="msg"></param>
    public void StartPlay(object msg)
    {
        // Nothing happens when settingWindow is unset; otherwise hiding it closes its first-layer
        // panels through its OnDisable.
        if (settingWindow != null)
        {
            settingWindow.gameObject.SetActive(false);
            ClearBtnState();
            btnIndex = 0;
        }
    }

	void OnCloseWidnowCB()
	{
		ExecCB(false);	
	}
		
	void OnEnable()
	{
	        SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.OpenRecticle();

	        NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_STOP_MOVIE_INTRO, null);
	        if (isCommentOn)
	        {
	            ChangeBtnState(2);
	        }
        
	        if (settingWindow != null)
	        {
	            settingWindow.CloseSettingWindow();
	        }
	        if (mainWindow != null)
	        {
	            mainWindow.SetActive(true);
				// The bar is dropped 100 units and tweened to the fixed local y of -155 over 0.3
				// seconds, so it always ends there whatever its earlier position.
				mainWindow.transform.localPosition = new Vector3(mainWindow.transform.localPosition.x, mainWindow.transform.localPosition.y - 100, mainWindow.transform.localPosition.z);
				mainWindow.transform.DOLocalMoveY(-155, 0.3f, false);
				MoveWindowAlpha(mainWindow);
			}
	        // This runs after the comment check above, so the bar always starts with no active
	        // button.
	        btnIndex = 0;
	        ClearBtnState();

	        SynSingleton<RecticleManager>.Instance.AddGameObject(gameObject);
	}
		 
	/// <summary>
	/// 窗口动画
	/// </summary>
	/// <param name="gm">Gm.</param>
	public void MoveWindowAlpha(GameObject gm){
		// Unlike the CinemaSetting version, gm itself is not null-checked.
		if (null != gm.transform.GetComponent<Image>()) {
			gm.transform.GetComponent<Image>().color = new Color(255, 255, 255,0);
			gm.transform.GetComponent<Image>().DOColor(Color.white,0.3f);
		}
	}

	void OnDisable()
	{
        SynSingleton<RecticleManager>.Instance.DeleteGameObject(gameObject);
		// Closing the bar always reports through CloseCB.
		ExecCB(false);		
	}

	void CheckInputState(float deltaTime)
	{	
		// Pressing any of the three mouse buttons calls OpenCB.
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
		{
			ExecCB(true);
		    bIgnored = true;
            }
    }

	void ChangeBtnState(int index)
	{
		// Stores index plus one so that 0 can mean no active button. A null entry leaves btnIndex
		// unchanged, and an index past the end of the array throws.
		if(null != btns[index])
		{
			btnIndex = (uint)index + 1;
		}
	}
		
	public void OnMouseIn(object msg){
		btnIndex = 0;
	}
	public void ClearBtnState()
	{
		// The first three buttons and the picture button are reset, so btns needs five entries.
		ChangeColor(btns[0],0);
		ChangeColor(btns[1],0);
		ChangeColor(btns[2],0);
		ChangeColor(btns[4],0);
	}

	public void OnMouseOut(object msg){
	}

	/// <summary>
	/// 声音设置
	/// </summary>
	public void OnSoundSetting() {
		// A click within 0.2 seconds of the last settings click is ignored.
		if (SynSingleton<TimeManager>.Instance.GetClickDelay ("Setting")) {
			Debug.Log ("进入超清");
			return;
		}
		Debug.Log ("进入超清2");
		SynSingleton<TimeManager>.Instance.SetClickDelay ("Setting", 0.2f);

		// A click while sound is the active button closes every panel and clears all button
		// colours.
		if (btnIndex == 1) {
            settingWindow.CloseSettingWindow();
			ClearBtnState ();
			btnIndex = 0;
		} else {
			ChangeColor (btns [1], 0);
			ChangeColor (btns [2], 0);
			ChangeColor (btns [4], 0);
			if (settingWindow.OpenMovieSoundWindow ()) {
				ChangeColor (btns [0], 255);
				ChangeBtnState(0);
			} else {
				ChangeColor (btns [0], 0);
			}
			// Whatever the open call returned, these lines leave btnIndex at 1 and the sound
			// button opaque, so the next click takes the closing branch.
			ChangeBtnState(0);
			ChangeColor (btns [0], 255);


		}
	}

	/// <summary>
	/// 关闭设置面板
	/// </summary>
	public void OnCloseSetting(){
		settingWindow.CloseSettingWindow();
		ClearBtnState();
		btnIndex = 0;
	}

	public void OnGlossySetting() {
		if (SynSingleton<TimeManager>.Instance.GetClickDelay ("Setting")) {
			return;
		}
		SynSingleton<TimeManager>.Instance.SetClickDelay ("Setting", 0.2f);

		// A click while btnIndex is 4 closes the settings and clears the picture and sound
		// colours.
		if (btnIndex == 4) {
			OnCloseSetting ();
			ChangeColor (btns [4], 0);
			ChangeColor (btns [0], 0);
		} else {
			ChangeColor (btns [0], 0);
			if (settingWindow.OpenGlossySettingWindow ()) {
				ChangeColor (btns [4], 255);
				// The picture button sets btnIndex to 4 directly rather than through
				// ChangeBtnState.
				btnIndex = 4;
			} else {
				ChangeColor (btns [4], 0);
			}
		}
	}
		

	public void ChangeColor(Button pBtn , int aphla){
		ColorBlock cb = pBtn.colors;
		// aphla / 255 is integer division, so 255 gives an opaque normal colour and 0 gives a
		// transparent one.
		cb.normalColor = new Color(1f, 1f, 1f, aphla / 255);
		cb.highlightedColor = new Color(1f, 1f, 1f, 1f);
		cb.pressedColor = new Color(1f, 1f, 1f, 1f);
		cb.disabledColor = Color.black;
		pBtn.colors = cb;
	}

	public void MovieQualityExit(){
	}

	/// <summary>
	/// 打开影片质量窗口
	/// </summary>
	public void OnMovieQuality() {
		if (SynSingleton<TimeManager>.Instance.GetClickDelay ("Setting")) {
			Debug.Log ("进入超清11");
			return;
		}
		Debug.Log ("进入超清12");
		// This button uses a 0.1 second delay under the same key as the other settings buttons.
		SynSingleton<TimeManager>.Instance.SetClickDelay ("Setting", 0.1f);

		if (btnIndex == 2) {
			settingWindow.CloseSettingWindow ();
			ChangeColor (btns [1], 0);
			ChangeColor (btns [0], 0);
			ClearBtnState();
			btnIndex = 0;
		} else {
			// With one source URL or fewer, the quality click does nothing beyond setting the
			// delay.
			if (SynSingleton<MovieMgr>.getSingleton ().CurrentPlaySetting.MovieURLCnt > 1) {
				Debug.Log ("OnMovieQuality"+SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.MovieURLCnt);
				if (settingWindow.OpenMovieQualityWindow ()) {
					Debug.LogWarning ("进了");
					ChangeColor (btns [1], 255);
					ChangeColor (btns [0], 0);
				} else {
					Debug.LogWarning ("mei进了");
					ChangeColor (btns [1], 0);
					ChangeColor (btns [0], 0);
				}
				// Whatever the open call returned, btnIndex ends at 2 and the quality button ends
				// opaque.
				ChangeBtnState (1);
				ChangeColor (btns [1], 255);
			}
		}
	}

	//显示片名
	private void SetMovieInfo(object msg)
	{
		// The payload is cast to string; if the title has a HoseRaceLamp_Ex component, it is told
		// the text changed.
		string title = (string)msg;

		if(movieTitle != null)
		{
			movieTitle.text = title;

            if (movieTitle.GetComponent<HoseRaceLamp_Ex>() != null)
            {
                movieTitle.GetComponent<HoseRaceLamp_Ex>().HandleTextChange();
            }
		}
	}
	public void OnOpenCommet()
	{
		// Toggles comments. Turning them off clears the index and calls
		// errorScript.ShowDanmaku(false); turning them on makes the comment button active.
		if (isCommentOn) {
			OnCloseCommet ();
			isCommentOn = false;
			errorScript.ShowDanmaku(false);
		} else {
			isCommentOn = true;
			ChangeBtnState (2);
		}

	}

	public void OnCloseCommet()
	{
		// Deselects the comment button with no event data and clears the active index.
		btns[2].OnDeselect(null);
		btnIndex = 0;
	}

	void ExecCB(bool flag)
	{
		if(flag)
		{
			if(OpenCB!=null)
			{
				OpenCB();
			}
		}
		else
		{
			if (CloseCB != null)
			{
				
				CloseCB();
			}
		}
	}

	void OnDestroy()
	{
        // Removes the same five subscriptions that Awake added.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_START_TITLE, SetMovieInfo);
	    NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_MOVIE_START,StartPlay);
	    NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_DANMU_OPEN, ProcessCommentCB);
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.CINEMA_ON_MOUSE_IN, OnMouseIn);
		NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.CINEMA_ON_MOUSE_OUT, OnMouseOut);
	}
}
