/*
 * Reference-counts textures. CountUp adds one per call, and CountDown removes one, dropping the
 * entry once its count reaches zero.
 */
using System.Collections.Generic;

using UnityEngine;

public class TextureCounter
{

    protected Dictionary<Texture, int> textureCounter = new Dictionary<Texture, int>();

    public TextureCounter()
    {

    }

    /// <summary>
    /// Returns false for null, for an untracked texture, or while references remain. After two
    /// CountUp calls, the first CountDown returns false and the second returns true.
    /// </summary>
    public bool CountDown(Texture texture)
    {
        if (null == texture)
        {
            return false;
        }

        if (!textureCounter.ContainsKey(texture))
        {
            return false;
        }

        textureCounter[texture]--;

        if (0 != textureCounter[texture])
        {
            return false;
        }

        textureCounter.Remove(texture);
        return true;
    }


    public void CountUp(Texture texture)
    {
        if (null == texture)
        {
            return;
        }

        if (textureCounter.ContainsKey(texture))
        {
            textureCounter[texture]++;
        }
        else
        {
            textureCounter.Add(texture, 1);
        }
    }
}
