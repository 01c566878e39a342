/*
 * Holds one process-wide flag that AdFinishScene reads and resets on start.
 */
using UnityEngine;


public class BraribexAdData
{
    public static bool IsWait = false;
}
