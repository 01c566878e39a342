/*
 * Wraps a TaskManager.TaskState coroutine handle and exposes start, stop, pause and a Finished
 * event. The Func<float> constructor builds an endless loop that waits one end of frame, then
 * calls act and sleeps for the number of seconds it returns. The IEnumerator constructors run the
 * given coroutine and pass its end on through Finished.
 */
using System;
using System.Collections;
using UnityEngine;

public class Task
{
    public Task(Func<float> act, MonoBehaviour owner = null, OnVoidHandler<bool> handler = null, bool instantly = true, bool autoStart = true)
    {
        task = TaskManager.CreateTask(RunAsycCoroutine(act));
        if (handler != null)
        {
            // The handler goes straight onto the inner task. This constructor never subscribes
            // TaskFinished, so this Task's own Finished event is not raised.
            task.Finished += handler;
        }
        if (autoStart)
        {
            Start(owner, instantly);
        }
    }

    public Task(IEnumerator c, bool instantly = false, bool autoStart = true)
    {
        task = TaskManager.CreateTask(c);
        task.Finished += TaskFinished;
        if (autoStart)
        {
            Start(null, instantly);
        }
    }

    public Task(MonoBehaviour owner, IEnumerator c, bool instantly = false, bool autoStart = true)
    {
        task = TaskManager.CreateTask(c);
        task.Finished += TaskFinished;
        if (autoStart)
        {
            Start(owner, instantly);
        }
    }

    /// <summary>
    /// Never finishes by itself; only Stop ends it. If act returns 0.5, it runs about every half
    /// second.
    /// </summary>
    private IEnumerator RunAsycCoroutine(Func<float> act)
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            var delay = act();
            yield return new WaitForSeconds(delay);
        }
    }

    public void Start(MonoBehaviour owner, bool instantly)
    {
        task.Start(owner, instantly);
    }

    public void Stop()
    {
        task.Stop();
    }

    public void Pause()
    {
        task.Pause();
    }

    public void Unpause()
    {
        task.Unpause();
    }

    public bool Running
    {
        get { return task.Running; }
    }

    public bool Paused
    {
        get { return task.Paused; }
    }

    public event OnVoidHandler<bool> Finished;

    /// <summary>
    /// Passes the inner task's flag to subscribers unchanged.
    /// </summary>
    private void TaskFinished(bool manual)
    {
        if (Finished != null)
        {
            Finished(manual);
        }
    }

    private TaskManager.TaskState task;
}
