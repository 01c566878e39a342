using System.Collections.Generic;

namespace SoccerVR
{
    /// <summary>
    /// Splits into a reused list: Results holds the parts of the last Split only, and Split
    /// returns how many there are. Empty parts are kept ("a//b" gives three).
    /// </summary>
    public class StringSplitter
    {
        public List<string> Results { get; private set; }

        public StringSplitter(int capacity)
        {
            Results = new List<string>(capacity);
        }

        public int Split(string text, char separator)
        {
            Results.Clear();
            int start = 0;
            for (int i = 0; i <= text.Length; ++i)
            {
                if (i == text.Length || text[i] == separator)
                {
                    Results.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            return Results.Count;
        }
    }
}
