/*
 * Scene-selection page for a movie: SelectScene posts the PlayMovieSceneSelected notification
 * carrying the chosen SpaceMode, then closes the window through its AutoCloseWindow component.
 * While enabled, the page is registered with RecticleManager, and it is removed again on disable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

/// <summary>
/// 场景选择页面
/// </summary>
public class MovieSceneSelectionPage : UITransitionView
{
    /// <summary>  
    /// 影片详细信息  
    /// </summary>  
    public VideoDetail detail;
    /// <summary>  
    /// 影片简短信息  
    /// </summary>  
    public VideoBrief brief;

    /// <summary>  
    /// 场景页单例  
    /// </summary>  
    public static MovieSceneSelectionPage _instance;


    /// <summary>  
    /// UI 中调用  
    /// 发出场景选择通知  
    /// </summary>  
    /// <param name="spaceMode"></param>  
    public void SelectScene(SpaceMode spaceMode)
    {
        NotificationCenter.GetInstance().PostNotification(NotificationKeys.PlayMovieSceneSelected, spaceMode);
        // Needs an AutoCloseWindow on the same object, since GetComponent gives null when none is
        // attached.
        gameObject.GetComponent<AutoCloseWindow>().HideWindow();
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        RecticleManager.Instance.AddGameObject(gameObject);
    }

    private void OnDisable()
    {
        RecticleManager.Instance.DeleteGameObject(gameObject);
    }
    
    /// <summary>  
    /// 隐藏界面  
    /// </summary>  
    public void Hide()
    {
        gameObject.SetActive(false);
    }



}
