/*
 * Checks that the data paths listed in config files can be read from VRData once a match's data
 * has been pulled, and reports pass or fail through IntegrationTest. CheckAccessiblity sets the
 * URL parameter and the clock, then waits for the PreloadRequest pulls. It then runs
 * CheckConfigFile on each config in turn. That coroutine may refresh a root first, then calls
 * CheckRequest to resolve every listed path. Unreadable paths collect in the shared failPaths
 * list, and that list decides the outcome at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SoccerVR;
using LitJson;

public class DataValidateTest : MonoBehaviour
{
    private string URLParameter = "?MatchID=2";
    public string[] PreloadRequest = {
        "Data/GameInformation/RealTime/Pull/Scoreboard",
        "Data/GameInformation/RealTime/Pull_Push/TeamInformation",
        "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation",
        "Data/GameInformation/RealTime/Pull/Statistic",
        "Data/GameInformation/Initial"};

    public string ValidateListFilePathPrifix = "Config/";
    public string[] ConfigDataValidate;
    public string[] ConfigDataListValidate;

    List<string> failPaths = new List<string>();

	// Use this for initialization
	void Start () {
        StartCoroutine(CheckAccessiblity());
	}

    IEnumerator CheckConfigFile(string configFileName, bool isList)
    {
        Debug.Log("Check Config File : " + configFileName);
        var configData = SoccerVR.ControllerHelper.ReadContorllerConfig(configFileName);
        // The config is read as element 0 holding [root, entries, options], where
        // options.RefreshElementRoot, when non-empty, names data to refresh first. These reads sit
        // outside the try, so its catch does not cover them.
        string elementRoot = (string)configData[0][0];
        string refreshPath = (string)configData[0][2]["RefreshElementRoot"];
        JsonData configList = configData[0][1];
        bool configFinish = false;
        try
        {
            if (!string.IsNullOrEmpty(refreshPath))
            {
                // With a refresh path, the check runs only when the listener on the element root
                // fires after the refresh. The WaitUntil below keeps the coroutine suspended until
                // then.
                VRData.Instance.RegisterListener(elementRoot, (eventPath) =>
                {
                    CheckRequest(configList, elementRoot, configFileName, isList);
                    configFinish = true;
                });
                VRData.Instance.RefreshData(refreshPath, null);
            }
            else
            {
                CheckRequest(configList, elementRoot, configFileName, isList);
                configFinish = true;
            }
        }
        catch (Exception)
        {
            // When the request throws, the failure is recorded and the wait below ends.
            failPaths.Add("request " + refreshPath + " @  " + configFileName);
            configFinish = true;
        }
        yield return new WaitUntil(() => 
        {
            return configFinish;
        });
    }

    /// <summary>
    /// Builds one path per entry from its first element and records each path that throws or
    /// resolves to null, tagged with the config name. For a list, root Data/A and entry Name give
    /// Data/A/0/Name, so only item 0 is checked. Otherwise the entry is appended with no separator,
    /// so /Name gives Data/A/Name.
    /// </summary>
    public void CheckRequest(JsonData data, string elementRoot, string configFileName, bool isList)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            string requestPath;
            if (isList)
            {
                requestPath = elementRoot + "/0/" + (string)data[i][0];
            }
            else
            {
                requestPath = elementRoot + (string)data[i][0];
            }
            try
            {
                var result = VRData.Instance.GetResultWithPath(requestPath);
                if (result == null)
                {
                    throw new Exception();
                }
                Debug.Log("Check Request succee : " + requestPath + " " + result.ToString());
            }
            catch (Exception e)
            {
                failPaths.Add(requestPath + "  @  " + configFileName);
            }
        }
    }

    IEnumerator CheckAccessiblity()
    {
        VRData.Instance.SetURLParameter(URLParameter);
        // Points the shared TimerExecutor clock at local Unix time for this run.
        TimerExecutor.TimeProducer = TimerExecutor.GetNowLocalUnixTime;

        // Waits on VRData for the five preload paths. Each config check then runs to completion
        // before the next starts, with the non-list files first.
        yield return VRData.Instance.WaitForPullData(PreloadRequest);
        yield return 1;
        for (int i = 0; i < ConfigDataValidate.Length; ++i)
        {
            var configFileName = ConfigDataValidate[i];
            var filePath = ValidateListFilePathPrifix + configFileName;
            yield return CheckConfigFile(filePath, false);
        }
        for (int i = 0; i < ConfigDataListValidate.Length; ++i)
        {
            var configFileName = ConfigDataListValidate[i];
            var filePath = ValidateListFilePathPrifix + configFileName;
            yield return CheckConfigFile(filePath, true);
        }
        yield return 1;

        if (failPaths.Count != 0)
        {
            //Dump File for investigation
            var dump = VRData.Instance.GetResultWithPath("Data").ToString();
            // On failure, the whole Data tree is written to Dump.log under StreamingAssets,
            // replacing any earlier dump. The failing paths are then logged and the test fails.
            System.IO.File.WriteAllText(System.IO.Path.Combine(Application.streamingAssetsPath, "Dump.log"), dump);

            PrintResults();
            IntegrationTest.Fail();
        }
        else
        {
            IntegrationTest.Pass();
        }
    }

    void PrintResults()
    {
        foreach (var path in failPaths)
        {
            Debug.LogError("[DataValidateTest] Can not access path : " + path);
        }
    }
}
