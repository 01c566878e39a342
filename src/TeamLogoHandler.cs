/*
 * Keeps a material's main texture showing one team's logo. It reads the logo URL from the shared
 * data tree at Start and again whenever that path changes. It takes the texture from the in-memory
 * cache when present, and otherwise loads it asynchronously, falling back to a default icon if the
 * load fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamLogoHandler : MonoBehaviour
{
    const string teamLogoPath = "Data/GameInformation/RealTime/Pull_Push/TeamInformation/{0}/Img";

    [SerializeField]
    Material target;
    [SerializeField]
    int teamIndex;

    string logoURL;
    string path;

    void Start()
    {
        path = string.Format(teamLogoPath, teamIndex);
        logoURL = SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.GetResultWithPath(path) as string;

        SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.RegisterListener(path, OnEvent);

        LoadTexture(logoURL);
    }

    void OnDestroy()
    {
        // Unregisters the path listener so that data changes after destruction no longer reach
        // this object.
        SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.UnregisterListener(path, OnEvent);
    }

    void OnEvent(string eventPath)
    {
        // The changed path passed in is ignored, and the logo path is read again.
        logoURL = SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.GetResultWithPath(path) as string;
        LoadTexture(logoURL);
    }

    void LoadTexture(string url)
    {
        // An earlier load still running is stopped, so its logo cannot replace this one.
        StopAllCoroutines();
        var tex = SoccerVR.VRSingleton<SoccerVR.TextureManager>.Instance.FindInMemory(url, 256, 256);
        if (tex == null)
        {
            StartCoroutine(LoadAsync(url, @"Texture\DefaultIcon"));
        }
        else
        {
            target.mainTexture = tex;
        }
    }

    System.Collections.IEnumerator LoadAsync(string url, string backup = "")
    {
        var r = SoccerVR.TextureManager.LoadAsync(url, -1, -1);
        yield return r;
        if (string.IsNullOrEmpty(r.error))
        {
            target.mainTexture = r.result;
        }
        else if (!string.IsNullOrEmpty(backup))
        {
            // The fallback load gets an empty backup, so if the default icon also fails the chain
            // ends with no further retries.
            StartCoroutine(LoadAsync(backup, string.Empty));
        }
    }
}
