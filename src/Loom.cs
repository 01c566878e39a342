using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs work on the thread pool and hands actions back to the main thread, where they run in the
/// next Update. The object is made on first use, which must be on the main thread.
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom _current;

    private readonly List<Action> _actions = new List<Action>();

    public static Loom Current
    {
        get
        {
            if (_current == null)
            {
                _current = new GameObject("Loom").AddComponent<Loom>();
                DontDestroyOnLoad(_current.gameObject);
            }
            return _current;
        }
    }

    public static void QueueOnMainThread(Action action)
    {
        Loom loom = Current;
        lock (loom._actions)
        {
            loom._actions.Add(action);
        }
    }

    public static void RunAsync(Action action)
    {
        ThreadPool.QueueUserWorkItem(state =>
        {
            // An exception must not end the process, so it is logged on the main thread.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                QueueOnMainThread(() => { Debug.LogException(ex); });
            }
        });
    }

    void Update()
    {
        Action[] current;
        lock (_actions)
        {
            current = _actions.ToArray();
            _actions.Clear();
        }
        foreach (Action action in current)
        {
            action();
        }
    }
}
