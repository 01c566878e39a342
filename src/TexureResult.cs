/*
 * Yielding this in a coroutine waits until isDone is true; texture, texture2D and error hold the
 * results for the caller.
 */
using UnityEngine;
public class TexureResult : CustomYieldInstruction
{

     public bool isDone = false;
    public UnityEngine.Texture texture = null;
    public UnityEngine.Texture2D texture2D = null;
    public string error = string.Empty;

    public TexureResult()
    {
    }
    public override bool keepWaiting
    {
        get
        {
            return !isDone;
        }
    }
}
