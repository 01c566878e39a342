using System;
using System.Collections.Generic;

namespace SoccerVR
{
    /// <summary>
    /// Dispatcher of data paths ("a/b/c"): a message goes to the listeners of its path and of every
    /// path that includes it, so a listener on "a/b" hears writes to "a/b" and "a/b/c" but not
    /// "a/bc"; and to the listeners below its path that Reached says the write reached, so that one
    /// hears a write to "a" that gives "a/b" a value.
    /// </summary>
    public class IncludeMsgDispather<T> : MsgDispather<T>
    {
        protected const char SEPARATOR = '/';

        public string Name { get; private set; }

        public Func<string, bool> Reached;

        public IncludeMsgDispather(string name)
        {
            Name = name;
        }

        public override void DispathMsg(string key, T msg)
        {
            List<Action<T>> targets = new List<Action<T>>();
            foreach (KeyValuePair<string, Action<T>> pair in listeners)
            {
                if (key == pair.Key || (key.StartsWith(pair.Key, StringComparison.Ordinal) && key[pair.Key.Length] == SEPARATOR)
                    || (Reached != null && pair.Key.StartsWith(key + SEPARATOR, StringComparison.Ordinal) && Reached(pair.Key)))
                {
                    targets.Add(pair.Value);
                }
            }
            for (int i = 0; i < targets.Count; ++i)
            {
                targets[i](msg);
            }
        }
    }
}
