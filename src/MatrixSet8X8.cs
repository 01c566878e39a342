using System.Collections.Generic;

/// <summary>
/// The 8x8 table of event codes (code = row * 8 + column, 0-63) and the event value each code stands
/// for. A split line halves the table and an event has a code on each side, e.g. 8 and 12 for value
/// 1 with a vertical line (columns 0-3 and 4-7).
/// </summary>
public class MatrixSet8X8
{
    public enum SplitLineType
    {
        Verticle,
    }

    public SplitLineType GridSpliter;

    Dictionary<int, int> Matrix = new Dictionary<int, int>();

    /// <summary>
    /// Code to event value.
    /// </summary>
    public void SetMatrix(Dictionary<int, int> matrix)
    {
        Matrix = matrix;
    }

    /// <summary>
    /// The code of value left of the line when positive, else right of it; the code on the other
    /// side when the table has only that one; -1 when no code has the value.
    /// </summary>
    public int GetCode(int value, bool positive)
    {
        int found = -1;
        foreach (KeyValuePair<int, int> pair in Matrix)
        {
            if (pair.Value != value)
                continue;
            if ((pair.Key % 8 < 4) == positive)
                return pair.Key;
            found = pair.Key;
        }
        return found;
    }
}
