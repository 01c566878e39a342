/*
 * Splits each incoming plugin message on '^' and posts all the parts as a notification keyed by
 * the hash of the first part.
 */
using System;
using UnityEngine;

public class PluginMessageCenter : MonoBehaviour {

	public PluginMessageCenter () { }

    public void MessageFromPlugin(string message)
    {
        Debug.Log("Message From Plugin : " + message);

        string[] msgList = message.Split('^');
        NotificationCenter.GetInstance().PostNotification(msgList[0].GetHashCode(), msgList);
    } 
}
