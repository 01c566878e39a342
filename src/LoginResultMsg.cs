/*
 * Plain holder of a login result: a numeric state and a message text.
 */
using UnityEngine;

public class LoginResultMsg
{
    public int state;
    public string msg;
}
