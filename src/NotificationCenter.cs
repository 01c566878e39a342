using System;
using System.Collections.Generic;

/// <summary>
/// Observers keyed by int. GetInstance() is the app-wide center; an owner may also make its own.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter instance;

    /// <summary>
    /// One multicast delegate per key. Setting an entry to null drops every observer of that key.
    /// </summary>
    public Dictionary<int, Action<object>> notificationDelegateDict = new Dictionary<int, Action<object>>();

    public NotificationCenter()
    {
    }

    public static NotificationCenter GetInstance()
    {
        if (instance == null)
        {
            instance = new NotificationCenter();
        }
        return instance;
    }

    public void AddObsever(int key, Action<object> observer)
    {
        Action<object> observers;
        notificationDelegateDict.TryGetValue(key, out observers);
        notificationDelegateDict[key] = observers + observer;
    }

    /// <summary>
    /// A null observer removes every observer of the key.
    /// </summary>
    public void RemoveObsever(int key, Action<object> observer)
    {
        Action<object> observers;
        if (!notificationDelegateDict.TryGetValue(key, out observers))
        {
            return;
        }
        observers = observer == null ? null : observers - observer;
        if (observers == null)
        {
            notificationDelegateDict.Remove(key);
        }
        else
        {
            notificationDelegateDict[key] = observers;
        }
    }

    public void PostNotification(int key)
    {
        PostNotification(key, null);
    }

    /// <summary>
    /// The observers are taken before the first call, so an observer that adds or removes observers
    /// (itself included) while posting changes only later posts.
    /// </summary>
    public void PostNotification(int key, object param)
    {
        Action<object> observers;
        if (notificationDelegateDict.TryGetValue(key, out observers) && observers != null)
        {
            observers(param);
        }
    }

    /// <summary>
    /// Two values are posted together as one object[] {param1, param2}.
    /// </summary>
    public void PostNotification(int key, object param1, object param2)
    {
        PostNotification(key, new object[] { param1, param2 });
    }
}
