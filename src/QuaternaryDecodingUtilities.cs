using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads quaternary colour blocks. Each channel is one of four levels, so a block holds three
/// base-4 digits, red the highest: a number from 0 to 63.
/// </summary>
public class QuaternaryDecodingUtilities
{
    /// <summary>
    /// Event code (0-63) to the event's JSON text.
    /// </summary>
    public Dictionary<int, string> DataMap = new Dictionary<int, string>();

    /// <summary>
    /// Channel bands on the 0-255 scale as the time codec reads them: up to 60 is 0, up to 120 is 1,
    /// up to 180 is 2, above is 3. For example (255, 85, 0) gives 3*16 + 1*4 + 0 = 52.
    /// </summary>
    public static int FormColorToInt(Color c)
    {
        return Digit(c.r) * 16 + Digit(c.g) * 4 + Digit(c.b);
    }

    static int Digit(float ch)
    {
        int v = (int)(ch * 255);
        return v <= 60 ? 0 : v <= 120 ? 1 : v <= 180 ? 2 : 3;
    }

    /// <summary>
    /// The three time blocks hold the hours, minutes and seconds of the day.
    /// </summary>
    public TimeSpan GetTimeInfoFromColor(Color hours, Color minutes, Color seconds)
    {
        return new TimeSpan(FormColorToInt(hours), FormColorToInt(minutes), FormColorToInt(seconds));
    }

    /// <summary>
    /// Null for a code that DataMap does not hold (black, code 0, is no event).
    /// </summary>
    public string GetEventFromColor(Color c)
    {
        string json;
        DataMap.TryGetValue(FormColorToInt(c), out json);
        return json;
    }
}
