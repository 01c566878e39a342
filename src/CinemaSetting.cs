/*
 * Shows and hides the settings panels of the cinema UI and slides each opened panel into place.
 * The quality, sound and picture panels form a first layer, and the open methods keep only one of
 * them showing. Brightness and format-and-mode form a second layer, and cinemaProperty is only
 * read here. After each open or close, CheckHaveLayelWindow hides the title window when panels
 * from both groups are showing at once. The open methods return true when they showed their panel,
 * which the caller uses to colour its button. Disabling this object closes the first-layer panels.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

/// <summary>
/// 设置窗口
/// </summary>
public class CinemaSetting : MonoBehaviour 
{
	/// <summary>
	/// CheckHaveLayelWindow reads all six panel fields without a null check, so each must be
	/// assigned.
	/// </summary>
	public GameObject movieQuality;   //影片画质窗口
    public GameObject movieSound;     //影片音效窗口
    public GameObject glossySetting;  //画面设置窗口
    public GameObject movieBrightness;//观影亮度窗口
    public GameObject cinemaProperty; //影院属性窗口
    public GameObject formatAndMode;  //格式与模式窗口
    public GameObject MovieTitleWindow;

    /// <summary>
    /// 打开设置窗口
    /// </summary>
    void OpenSelf() 
    {
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 检查有没有多窗口共存
    /// </summary>
    public void CheckHaveLayelWindow()
    {
        // The title is hidden only when at least one of brightness, format or property is active
        // and at least one of quality, sound or picture is active. For example, the online picture
        // panel opens with its brightness panel and so hides the title, while the sound panel
        // alone leaves it showing.
        if ((formatAndMode.gameObject.activeSelf || movieBrightness.gameObject.activeSelf || cinemaProperty.gameObject.activeSelf) && (movieQuality.gameObject.activeSelf || movieSound.gameObject.activeSelf || glossySetting.gameObject.activeSelf))
        {
            MovieTitleWindow.SetActive(false);
        }
        else{
            MovieTitleWindow.SetActive(true);
        }
    }
    /// <summary>
    /// 显示设置页的第一级窗口
    /// </summary>
    private void ShowFirstLayerWindow(GameObject gm)
    {
        // Hides all three first-layer panels before showing gm, so at most one of them stays open;
        // second-layer panels are left as they are.
        movieQuality.SetActive(false);
        movieSound.SetActive(false);
        glossySetting.SetActive(false);

        gm.SetActive(true);
    }
    /// <summary>
    /// 显示设置页的第二级窗口
    /// </summary>
    private void ShowSecondLayerWindow(GameObject gm)
    {
        // Only brightness and format are hidden here; cinemaProperty is not touched.
        movieBrightness.SetActive(false);
        formatAndMode.SetActive(false);
        
        gm.SetActive(true);
    }

    /// <summary>
    /// 显示影片质量窗口
    /// </summary>
    /// <returns></returns>
    public bool OpenMovieQualityWindow()
    {
        if (!movieQuality.gameObject.activeSelf)
        {
            OpenSelf();
            ShowFirstLayerWindow(movieQuality);
			// The panel is moved 50 units down, and the tween target is that lowered y plus 50. It
			// therefore slides back up to its old position over 0.3 seconds.
			movieQuality.transform.localPosition = new Vector3(movieQuality.transform.localPosition.x, movieQuality.transform.localPosition.y - 50, movieQuality.transform.localPosition.z);
            movieQuality.transform.DOLocalMoveY(movieQuality.transform.localPosition.y + 50, 0.3f, false);
			MoveWindowAlpha(movieQuality.gameObject);
            CheckHaveLayelWindow();
            return true;
        }
        else
        {
            // A call while the panel is already open closes it and returns false, so the method
            // works as a toggle.
            movieQuality.gameObject.SetActive(false);
            CheckHaveLayelWindow();
            return false;
        }
    }

	public void MoveWindowAlpha(GameObject gm){
		// Makes the panel's image fully transparent and then tweens it to opaque white over 0.3
		// seconds; a panel without an Image is skipped.
		if (null != gm && null != gm.transform.GetComponent<Image> ()) {
			gm.transform.GetComponent<Image>().color = new Color(255, 255, 255,0);
			gm.transform.GetComponent<Image>().DOColor(Color.white,0.3f);
		}
	}
    /// <summary>
    /// 打卡影片声音窗口
    /// </summary>
    /// <returns></returns>
    public bool OpenMovieSoundWindow()
    {
        OpenSelf();
        // Unlike the quality panel, an already open sound panel stays open; the method only
        // rechecks the title and returns false.
        if (!movieSound.gameObject.activeSelf)
        {
			
            ShowFirstLayerWindow(movieSound);
			movieSound.transform.localPosition = new Vector3(movieSound.transform.localPosition.x, movieSound.transform.localPosition.y - 50, movieSound.transform.localPosition.z);
			movieSound.transform.DOLocalMoveY(movieSound.transform.localPosition.y + 50, 0.3f, false);
			MoveWindowAlpha(movieSound.gameObject);
            CheckHaveLayelWindow();
            return true;
        }
        CheckHaveLayelWindow();
        return false;
    }
    /// <summary>
    /// 画面设置窗口
    /// </summary>
    /// <returns></returns>
    public bool OpenGlossySettingWindow()
    {
        // Outside offline source mode, the picture panel also opens brightness as its second
        // layer; in offline mode it opens alone. Both branches toggle like the quality panel.
        if (SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentSourceMode != SourceMode.SM_OFFLINE)
        {
            if (!glossySetting.gameObject.activeSelf)
            {
                OpenSelf();
                ShowFirstLayerWindow(glossySetting);
				// The picture panel slides up from 200 units below instead of 50.
				glossySetting.transform.localPosition = new Vector3(glossySetting.transform.localPosition.x, glossySetting.transform.localPosition.y - 200, glossySetting.transform.localPosition.z);
				glossySetting.transform.DOLocalMoveY(glossySetting.transform.localPosition.y + 200, 0.3f, false);
				MoveWindowAlpha(glossySetting.gameObject);
                ShowSecondLayerWindow(movieBrightness);
                CheckHaveLayelWindow();
                return true;
            }
            else
            {
                glossySetting.gameObject.SetActive(false);
                CheckHaveLayelWindow();
                return false;
            }
        }
        else
        {
            if (!glossySetting.gameObject.activeSelf)
            {
                OpenSelf();
                ShowFirstLayerWindow(glossySetting);
				glossySetting.transform.localPosition = new Vector3(glossySetting.transform.localPosition.x, glossySetting.transform.localPosition.y - 200, glossySetting.transform.localPosition.z);
				glossySetting.transform.DOLocalMoveY(glossySetting.transform.localPosition.y + 200, 0.3f, false);
				MoveWindowAlpha(glossySetting.gameObject);
                CheckHaveLayelWindow();
                return true;
            }
            else
            {
                glossySetting.gameObject.SetActive(false);
                CheckHaveLayelWindow();
                return false;
            }
        }
    }

    /// <summary>
    /// 关闭设置窗口
    /// </summary>
    public void CloseSettingWindow()
    {
        // Each first-layer panel is null-checked here, but the CheckHaveLayelWindow call
        // afterwards reads all six fields.
        if (movieSound != null)
        {
            movieSound.SetActive(false);
        }
        if (glossySetting != null)
        {
            glossySetting.SetActive(false);
        }
        if (movieQuality != null)
        {
            movieQuality.SetActive(false);
        }
        CheckHaveLayelWindow();
    }

    void OnDisable()
    {
        // Disabling this object, as CinemaWindowEx does when play starts, closes every first-layer
        // panel.
        CloseSettingWindow();
    }
}
