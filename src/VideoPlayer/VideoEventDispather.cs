using System;
using System.Collections.Generic;

namespace VideoPlayer
{
    /// <summary>
    /// The player's events by name (EVENT_READY, EVENT_FIRSTFRAME, EVENT_ERROR ...). Every listener
    /// gets the player that raised the event.
    /// </summary>
    public class VideoEventDispather
    {
        readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

        public void AddListener(string name, Action<IVideoPlayer> listener)
        {
            AddListener<IVideoPlayer>(name, listener);
        }

        /// <summary>
        /// T must be IVideoPlayer or a type it converts to, as the listener is called with the
        /// player.
        /// </summary>
        public void AddListener<T>(string name, Action<T> listener)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(name, out list))
            {
                listeners[name] = list = new List<Delegate>();
            }
            list.Add(listener);
        }

        public void RemoveListner(string name, Action<IVideoPlayer> listener)
        {
            RemoveListner<IVideoPlayer>(name, listener);
        }

        /// <summary>
        /// Removes one registration of an equal delegate (same method and target).
        /// </summary>
        public void RemoveListner<T>(string name, Action<T> listener)
        {
            List<Delegate> list;
            if (listeners.TryGetValue(name, out list))
            {
                list.Remove(listener);
            }
        }

        public void ClearAll()
        {
            listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners registered when the dispatch starts, in the order they were added, so
        /// a listener may remove itself.
        /// </summary>
        public void DispathMsg(string name, IVideoPlayer player)
        {
            List<Delegate> list;
            if (listeners.TryGetValue(name, out list))
            {
                foreach (Delegate listener in list.ToArray())
                {
                    ((Action<IVideoPlayer>)listener)(player);
                }
            }
        }
    }
}
