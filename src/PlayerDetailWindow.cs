/*
 * Slides a player detail panel between two local positions and fills it from the shared data tree.
 * SetIndex reads the team name and card counts for one player and points the controller at that
 * player's data. Show and Hide only set direction flags, and LateUpdate moves the panel each frame
 * until it arrives. Hide leaves the object active until the slide back finishes, and only then
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailWindow : MonoBehaviour
{
    string curPath;
    [SerializeField]
    SoccerVR.Controller playerDetailController;
    [SerializeField]
    Vector3 startPosition;
    [SerializeField]
    Vector3 endPostion;
    [SerializeField]
    Text teamName;
    [SerializeField]
    RawImage logo;

    [SerializeField]
    Text cardName;
    [SerializeField]
    Text cardValue;

    [SerializeField]
    GameObject cursor;

    bool IsGotoShow = false;
    bool IsGotoHide = false;

    string teamIndex, playerIndex;
    string pathTemplate = "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation/{0}/Player/{1}/";
    string teamNamePath = "Data/GameInformation/RealTime/Pull_Push/TeamInformation/{0}/Name";
    string HostListConfig = @"Config\PlayerListHost";
    string VisitorListConfig = @"Config\PlayListVisitor";
    string yellowCardKey = "Card/Yellow";
    string redCardKey = "Card/Red";
    public float speed = 5;

    public void SetIndex(string teamIndex, string playerIndex)
    {
        this.teamIndex = teamIndex;
        this.playerIndex = playerIndex;

        // For example, teamIndex "1" and playerIndex "7" give a path ending in
        // "/TeamPlayerInformation/1/Player/7/", and the card keys below are appended to it.
        curPath = string.Format(pathTemplate, teamIndex, playerIndex);

        playerDetailController.elementRoot = curPath;

        teamName.text = SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.GetResultWithPath(string.Format(teamNamePath, teamIndex)) as string;
        // elementRoot is assigned just above, so this refresh runs against the newly selected
        // player's path.
        playerDetailController.UpdateView(string.Empty, string.Empty);

        string yellow = SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.GetResultWithPath(curPath + yellowCardKey).ToString();
        string red = SoccerVR.VRSingleton<SoccerVR.VRData>.Instance.GetResultWithPath(curPath + redCardKey).ToString();

        // Any red count other than "0" takes priority over the yellow count, and only one card
        // type is shown at a time.
        if (!"0".Equals(red))
        {
            cardName.text = "红牌";
            cardValue.text = red;
        }
        else
        {
            cardName.text = "黄牌";
            cardValue.text = yellow;
        }
    }

    public void SetCursorPosition(Transform parent)
    {
        // SetParent keeps the world position by default. The local offset is saved and restored so
        // the cursor keeps the same place relative to its new parent.
        Vector3 localPosition = cursor.transform.localPosition;
        cursor.transform.SetParent(parent);
        cursor.transform.localPosition = localPosition;
    }

    public void Show()
    {
        // Clearing the hide flag stops a slide-out that is still running from pulling against the
        // slide-in.
        IsGotoHide = false;
        cursor.SetActive(true);
        // The object must be active for LateUpdate to run the slide.
        gameObject.SetActive(true);
        IsGotoShow = true;
    }

    public void Hide()
    {
        IsGotoShow = false;
        IsGotoHide = true;
        cursor.SetActive(false);
    }

    void LateUpdate()
    {
        if (IsGotoShow)
        {
            // Lerp covers the fraction speed*deltaTime of the remaining gap each frame, so the
            // motion slows near the target. For example, speed 5 at 0.02 s per frame covers 10% of
            // the gap.
            transform.localPosition = Vector3.Lerp(transform.localPosition, endPostion, Time.deltaTime * speed);
            // The panel snaps into place once it is within 1 unit, because the eased approach only
            // keeps getting closer and would not reach the target exactly.
            if (Vector3.Distance(transform.localPosition, endPostion) <= 1)
            {
                transform.localPosition = endPostion;
                IsGotoShow = false;
            }
        }

        if (IsGotoHide && transform.localPosition != startPosition)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, startPosition, Time.deltaTime * speed);
            if (Vector3.Distance(transform.localPosition, startPosition) <= 1)
            {
                transform.localPosition = startPosition;
                IsGotoHide = false;
                // This is the only place the panel is deactivated, and it happens once the panel
                // is back at startPosition.
                gameObject.SetActive(false);
            }
        }
    }
}
