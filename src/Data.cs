/*
 * Holds a timestamped path and value, formatted as bracketed timestamp, then value, then bracketed
 * path.
 */
using System.Collections.Concurrent;

public struct Data
{
    public long timestamp { set; get; }
    public string path { set; get; }
    public string value { set; get; }

    public override string ToString()
    {
        return string.Format("[{0}]{2}[{1}]", timestamp, path, value);
    }
}
