/*
 * Drives a horizontal bar and its value label from data sent to UpdateView. With no extra path,
 * the value is a percentage that sets the bar width directly. With a path, the value is compared
 * with a second number read from VRData at that path, and the bar shows the value's share of their
 * sum. Values that can't be parsed reset the bar to zero.
 */
using System;

using SoccerVR;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SoccerVR
{
public class ProgressBarControl : MonoBehaviour, IController
{
    [SerializeField]
    public RectTransform progressRect;

    [SerializeField]
    public Text progressValue;

    int deltaStep = 28;
    int remainStep = 2;

    private string extraData;

    public void Init()
    {
        progressValue.text = "0";
        SetRectWidth(0.0f);
    }

    void SetRectWidth(float per)
    {
        // The width is 2 plus 280 times the fraction, truncated to an int, so 0.5 gives 2 + 140 =
        // 142. The label is then placed 10 units past the bar's right end.
        progressRect.sizeDelta = new Vector2(remainStep + (int)(deltaStep * 10 * per), progressRect.sizeDelta.y);
        progressValue.transform.localPosition = new Vector3(progressRect.anchoredPosition.x + progressRect.sizeDelta.x + 10.0f, progressValue.transform.localPosition.y, 0);
    }

   public  void UpdateView( object value,string extra)
    {
        if (value == null)
            return;
        // Any exception, such as one thrown while reading the extra path, is logged and not passed
        // to the caller.
        try
        {
            string s1 = value.ToString();
            // A percent sign is stripped so that "45%" parses as 45.
            if (s1.Contains("%"))
            {
                s1 = s1.Replace("%",string.Empty);
            }
            float a = 0;
            if(!float.TryParse(s1,out a))
            {
                progressValue.text = "0";
                SetRectWidth(0);
            }
            else if (string.IsNullOrEmpty(extra))
            {
                progressValue.text = string.Format("{0}%", s1);
                SetRectWidth(a / 100.0f);
                
                
            }
            else
            {
                // In compare mode the label shows the raw number without a percent sign.
                progressValue.text = s1.ToString();
                



                string s2 = VRData.Instance.GetResultWithPath(extra).ToString();

                float b = 0;

                if (string.IsNullOrEmpty(s2))
                {
                    SetRectWidth(0);
                    Debug.LogError(string.Format("{0}'s extral value is  empty !",gameObject.name));
                }
                else
                {
                    if (s2.Contains("%"))
                    {
                        s2 = s2.Replace("%", string.Empty);
                    }
                    if (!float.TryParse(s2, out b))
                    {
                        SetRectWidth(0);
                        Debug.LogError(string.Format("{0}'s extral value is  error !{1}", gameObject.name,s2));
                    }
                    else
                    {
                        // For example, a = 3 and b = 1 fill 3/4 of the bar. A sum of zero or less
                        // leaves the bar empty instead of dividing.
                        float sum = a + b;
                        if (sum > 0)
                        {
                            SetRectWidth(a / sum);
                        }
                        else
                        {
                            SetRectWidth(0);
                        }
                    }
                }
                

            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }


    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
}
}
