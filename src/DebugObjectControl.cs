/*
 * Shows the value of the shared TimerExecutor.TimeProducer clock in a UI text every frame while
 * the object is active. ToogleActive flips the object's active state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using SoccerVR;

public class DebugObjectControl : MonoBehaviour
{
    [SerializeField]
    RawImage colorFetch;

    [SerializeField]
    Text TimeCounter;

    bool CountTime;

    void OnEnable()
    {
        StartCoroutine(CountingTime());
    }

    IEnumerator CountingTime()
    {
        CountTime = true;
        yield return 1;

        // The loop ends when OnDisable or OnDestroy clears the flag; re-enabling starts a fresh
        // loop from OnEnable.
        while (CountTime)
        {
            long time = TimerExecutor.TimeProducer();
            TimeCounter.text = time.ToString();
            yield return new WaitForEndOfFrame();
        }
        
    }

    void OnDisable()
    {
        CountTime = false;
    }

    void OnDestroy()
    {
        CountTime = false;
    }

    public void ToogleActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
