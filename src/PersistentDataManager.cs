/*
 * Keeps redeem codes in memory as a JSON array. Each entry has "code", the user's mwid joined to a
 * video sid by "&&", and "redeemCode". ReadExchangeCodeFromManager replaces the whole array from a
 * JSON string. AddValidExchangeCode appends one entry and forwards it to the plugin as
 * "addRedeemCode". GetExchageCodeBySid searches the array by the same joined key.
 * ClearExchangeCode empties both the array and the stored preferences.
 */
using System;
using UnityEngine;
using LitJson;


public class PersistentDataManager {
   
    public static readonly PersistentDataManager Instance = new PersistentDataManager();
    /// <summary>
    /// Only the user-and-sid key is matched on lookup, so entries written under one user's mwid are
    /// not found for another user.
    /// </summary>
    private JsonData exchangeCodeTable = new JsonData();
    PlayerPref exchangeCodePref = new PlayerPref("ExchangeCodeTable");
	
	
	protected PersistentDataManager()
    {

    }
	
	
    public bool AddValidExchangeCode(string sid, string valideCode)
    {
        SendAddRedeemCode(sid, valideCode);

        // Returns true even when SendAddRedeemCode rejects the input and stores nothing.
        return true;
    }

    
	/// <summary>
    /// 根据影片的Sid查询兑换码
    /// </summary>
    public string GetExchageCodeBySid(string sid)
    {
        string tempCode = string.Empty;
        try
        {
            if (RallaLia.Data.PluginDataManager.GetInstance().userInfo != null)
            {
                // For mwid "u1" and sid "42" the key is "u1&&42", the same form SendAddRedeemCode
                // writes.
                string strKey = RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid + "&&" + sid;
                Debug.Log("查询兑换码 == 》 tempCode = " + strKey+ (exchangeCodeTable!=null? exchangeCodeTable.ToJson():"null"));
                if (exchangeCodeTable != null)
                {
                    Debug.Log("exchangeCodeTable = " + exchangeCodeTable.ToJson());
                    if (exchangeCodeTable != null)
                    {
                        for (int i = 0; i < exchangeCodeTable.Count; i++)
                        {
                            Debug.Log(" === >  exchangeCodeTable[i][code] = " + exchangeCodeTable[i]["code"].ToString());
                            // Scans in order and stops at the first match, so a later entry with
                            // the same key is never returned.
                            if (strKey.Equals(exchangeCodeTable[i]["code"].ToString()))
                            {
                                tempCode = exchangeCodeTable[i]["redeemCode"].ToString();

                                Debug.Log("查找到的兑换码是 == >  code = " + tempCode);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log("用户Userinfo == null ， 无法查询兑换码");
                // Callers can tell a missing user (null) from a code that was not found (empty
                // string).
                tempCode = null;
            }
        }
        catch (Exception )
        {
        }
        
        return tempCode;
    }
	
	
	
    /// <summary>
    /// Clears the exchange code.
    /// </summary>
    public void ClearExchangeCode()
    {
        // Clears the in-memory array and also deletes and saves the preferences store.
        exchangeCodeTable.Clear();
        exchangeCodePref.DeleteAll();
        exchangeCodePref.Save();
    }
	
	
	  public bool StoreExchangeCode()
    {
        return true;
    }

    public bool ReadExchangeCode()
    {
        return true;
    }

    /// <summary>
    /// Reads the exchange code from manager.
    /// </summary>
    /// <param name="json">JSON.</param>
    public bool ReadExchangeCodeFromManager(string json)
    {
        Debug.Log("ReadExchangeCodeFromManager == > json = " + json);
        if (!string.IsNullOrEmpty(json))
        {
            JsonData tempdata = (JsonData)JsonMapper.ToObject <JsonData>(json);
            // Replaces the whole table with the "redeemInfoList" node; an empty or null json
            // leaves the current table unchanged.
            exchangeCodeTable = tempdata["redeemInfoList"];
            if (exchangeCodeTable != null)
            {
                Debug.Log("exchangeCodeTable == > exchangeCodeTable = " + exchangeCodeTable.ToJson());
            }
        }
        return true;
    }
    
    private void SendAddRedeemCode(string vedioid, string vediocode)
    {
        if (RallaLia.Data.PluginDataManager.GetInstance().userInfo != null)
        {
            if (!string.IsNullOrEmpty(vedioid) && !string.IsNullOrEmpty(vediocode))
            {
                Debug.Log("插入用户兑换码数据 vedioid = " + vedioid + " , vediocode = " + vediocode + "exchangeCodeTable = " + exchangeCodeTable.ToJson());
                string strKey = RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid + "&&" + vedioid;

                JsonData tempData = new JsonData();
                tempData["code"] = strKey;
                tempData["redeemCode"] = vediocode;
                
                // Adds the entry locally before sending it, so lookups see it at once and do not
                // wait for the plugin.
                exchangeCodeTable.Add(tempData);
                    PluginInterface.SendMessageToPlugin("addRedeemCode", string.Empty, tempData.ToJson());
            }
            else
            {
                Debug.Log("插入用户兑换码数据不合法，vedioid = " + vedioid + ", vediocode = " + vediocode);
            }

        }
        else
        {
            Debug.Log("用户数据不存在，userInfo为空!");
        }
    }
}
