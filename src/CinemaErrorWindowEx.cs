using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's notice layer: the waiting (buffering) indicator, the movie title shown while the
/// movie loads, and the comment (danmaku) layer. The bottom bar drives it from the waiting and
/// caching notices; opening the main menu (NOTICE_STOP_MOVIE_INTRO) takes the title away.
/// </summary>
public class CinemaErrorWindowEx : MonoBehaviour
{
    public GameObject waiting;

    public Text movieIntro;

    public GameObject danmaku;

    void Awake()
    {
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_STOP_MOVIE_INTRO, StopMovieIntro);
    }

    public void ShowDanmaku(bool show)
    {
        danmaku.SetActive(show);
    }

    /// <summary>
    /// Waiting for the movie to start: the indicator with the movie's title.
    /// </summary>
    public void ShowMovieIntro(string title)
    {
        movieIntro.text = title;
        movieIntro.gameObject.SetActive(true);
        waiting.SetActive(true);
    }

    /// <summary>
    /// Buffering during playback: the indicator alone.
    /// </summary>
    public void ShowWaiting()
    {
        movieIntro.gameObject.SetActive(false);
        waiting.SetActive(true);
    }

    public void HideWaiting()
    {
        waiting.SetActive(false);
        movieIntro.gameObject.SetActive(false);
    }

    private void StopMovieIntro(object msg)
    {
        movieIntro.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_STOP_MOVIE_INTRO, StopMovieIntro);
    }
}
