using System;
using System.Collections.Generic;

namespace SoccerVR
{
    /// <summary>
    /// Listeners by string key. A message goes to the listeners of its key, in the order they were
    /// added; a listener added or removed during a dispatch takes effect from the next one.
    /// </summary>
    public class MsgDispather<TMsg> : MsgDispather<string, TMsg>
    {
    }

    /// <summary>
    /// Listeners by key of any type; keys compare with Equals, so struct keys match by value.
    /// </summary>
    public class MsgDispather<TKey, TMsg>
    {
        protected Dictionary<TKey, Action<TMsg>> listeners = new Dictionary<TKey, Action<TMsg>>();

        /// <summary>
        /// The keys that have listeners, copied, so listeners may change them while it is walked.
        /// </summary>
        public IEnumerable<TKey> Keys
        {
            get { return new List<TKey>(listeners.Keys); }
        }

        public void AddListener(TKey key, Action<TMsg> listener)
        {
            Action<TMsg> current;
            listeners.TryGetValue(key, out current);
            listeners[key] = current + listener;
        }

        /// <summary>
        /// Removes one registration of listener (delegates compare by target and method).
        /// </summary>
        public void RemoveListner(TKey key, Action<TMsg> listener)
        {
            Action<TMsg> current;
            if (!listeners.TryGetValue(key, out current))
            {
                return;
            }
            current -= listener;
            if (current == null)
            {
                listeners.Remove(key);
            }
            else
            {
                listeners[key] = current;
            }
        }

        public virtual void DispathMsg(TKey key, TMsg msg)
        {
            Action<TMsg> current;
            if (listeners.TryGetValue(key, out current))
            {
                current(msg);
            }
        }
    }
}
