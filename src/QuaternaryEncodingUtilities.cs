using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes match data into quaternary colour blocks, the reverse of ColorDecoder: blocks 0-2 the time
/// of day (hours, minutes, seconds), 3-4 the score, 5 the event code, 6-7 the members involved, and
/// after the data blocks one verifier block, their sum modulo 64. Each value keeps its low six bits.
/// </summary>
public class QuaternaryEncodingUtilities
{
    MatrixSet8X8 EventMatrix;
    int[] Blocks;

    /// <summary>
    /// dataBlocks is the number of data blocks before the verifier (8, so nine colours in all).
    /// </summary>
    public QuaternaryEncodingUtilities(MatrixSet8X8 eventMatrix, int dataBlocks)
    {
        EventMatrix = eventMatrix;
        Blocks = new int[dataBlocks];
    }

    public void EncodingTime(DateTime time)
    {
        Blocks[0] = time.Hour;
        Blocks[1] = time.Minute;
        Blocks[2] = time.Second;
    }

    public void EncodingScore(int host, int visitor)
    {
        Blocks[3] = host;
        Blocks[4] = visitor;
    }

    /// <summary>
    /// positive picks the event's code on one side of the matrix split line, so the same event twice
    /// in a row still changes the block. An event the matrix does not hold is code 0 (black, no
    /// event).
    /// </summary>
    public void EncodingEvent(int eventId, bool positive)
    {
        Blocks[5] = Math.Max(0, EventMatrix.GetCode(eventId, positive));
    }

    public void EncodingEventMember(int player, int referee)
    {
        Blocks[6] = player;
        Blocks[7] = referee;
    }

    public List<Color> GetColorBlockList()
    {
        List<Color> list = new List<Color>();
        int sum = 0;
        foreach (int b in Blocks)
        {
            list.Add(ToColor(b));
            sum += b & 63;
        }
        list.Add(ToColor(sum));
        return list;
    }

    /// <summary>
    /// Each base-4 digit becomes the channel level digit/3; 52 gives (1, 1/3, 0).
    /// </summary>
    static Color ToColor(int code)
    {
        return new Color((code >> 4 & 3) / 3f, (code >> 2 & 3) / 3f, (code & 3) / 3f);
    }
}
