/*
 * Switches between three tab panels, for teams, statistics and scoreboard, each a CanvasGroup.
 * Each Select method moves the highlight background to the clicked tab's anchored position and
 * makes that group visible and interactive. It hides the other two with alpha 0 and no raycasts,
 * so hidden panels can't take clicks. SetTextColor gives the selected label selectedColor and sets
 * every other label in texts to white.
 */
using System.Collections.Generic;

using SoccerVR;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SoccerVR
{
public class VipTabButtonController : MonoBehaviour
{
    public RectTransform SelectedBg;
    public Color selectedColor;
    public List<Text> texts = new List<Text>();
    public CanvasGroup TeamsGroup;
    public CanvasGroup StatisticGroup;
    public CanvasGroup ScoreboardGroup;

    public void SetTextColor(Text selected)
    {
        for (int i = 0; i < texts.Count; i++)
        {
            // Labels are compared by reference, so a selected Text that is not in the list turns
            // every label white.
            texts[i].color = (texts[i] == selected) ? selectedColor : Color.white;
        }
    }

    public void SelectTeams(RectTransform t)
    {
        SelectedBg.anchoredPosition = t.anchoredPosition;
        TeamsGroup.alpha = 1;
        TeamsGroup.blocksRaycasts = true;
        TeamsGroup.interactable = true;

        StatisticGroup.alpha = ScoreboardGroup.alpha = 0;
        StatisticGroup.blocksRaycasts = ScoreboardGroup.blocksRaycasts = false;
        StatisticGroup.interactable = ScoreboardGroup.interactable = false;
    }

    public void SelectStatistic(RectTransform t)
    {
        SelectedBg.anchoredPosition = t.anchoredPosition;
        StatisticGroup.alpha = 1;
        StatisticGroup.interactable = true;
        StatisticGroup.blocksRaycasts = true;

        TeamsGroup.alpha = ScoreboardGroup.alpha = 0;
        TeamsGroup.blocksRaycasts = ScoreboardGroup.blocksRaycasts = false;
        TeamsGroup.interactable = ScoreboardGroup.interactable = false;
    }

 public void SelectScoreboard(RectTransform t)
    {
        SelectedBg.anchoredPosition = t.anchoredPosition;
        ScoreboardGroup.alpha = 1;
        ScoreboardGroup.interactable = true;
        ScoreboardGroup.blocksRaycasts = true;

        StatisticGroup.alpha = TeamsGroup.alpha = 0;
        StatisticGroup.blocksRaycasts = TeamsGroup.blocksRaycasts = false;
        StatisticGroup.interactable = TeamsGroup.interactable = false;
    }

}
}
