/*
 * Handles the start of the scene shown after an ad: it hides the reticle and resumes the movie,
 * unless the shared wait flag asks it to skip playback once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RallaLia;

public class AdFinishScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (!BraribexAdData.IsWait)
        {
            VRUtil.DisplayOrHideReticle(false);
            SynSingleton<MovieMgr>.Instance.PlayAfterAD();
        }
        else
        {
            // The flag is reset here, so only one scene start skips playback; the next start
            // without a new flag resumes the movie.
            BraribexAdData.IsWait = false;

            VRUtil.DisplayOrHideReticle(false);
        }
    }
    void Update()
    {
    }
    void OnDestroy()
    {
        Singleton<RallaLia.UI.ContextManager>.Instance.OnCustomBack = null;
    }
}
