/*
 * Plain data holder: one redeem code's fields as public values, with no logic or checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedeemData
{
    public string CodeName;
    public string MediaId;
    public string codeSource;
    public string redeem_code;
    public bool IsLive;
    public int LiveStatus;
    public long buyTime;
    public float CodePrice;
    public int Isused;
}
