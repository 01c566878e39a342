using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines as tasks that can be paused, unpaused and stopped, and that report their end.
/// </summary>
public class TaskManager : Singleton<TaskManager>
{
    public class TaskState
    {
        private IEnumerator coroutine;
        private bool running;
        private bool paused;
        private bool stopped;

        /// <summary>
        /// Raised when the task ends; the argument is true when Stop ended it.
        /// </summary>
        public event OnVoidHandler<bool> Finished;

        public TaskState(IEnumerator c)
        {
            coroutine = c;
        }

        public bool Running
        {
            get { return running; }
        }

        public bool Paused
        {
            get { return paused; }
        }

        /// <summary>
        /// The coroutine runs on owner (the TaskManager when null) and ends with it. Instantly runs
        /// the first step now; otherwise the first step waits one frame.
        /// </summary>
        public void Start(MonoBehaviour owner, bool instantly)
        {
            running = true;
            stopped = false;
            MonoBehaviour runner = owner != null ? owner : TaskManager.Instance;
            runner.StartCoroutine(CallWrapper(instantly));
        }

        public void Stop()
        {
            stopped = true;
            running = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Unpause()
        {
            paused = false;
        }

        private IEnumerator CallWrapper(bool instantly)
        {
            if (!instantly)
            {
                yield return null;
            }
            while (running)
            {
                if (paused)
                {
                    yield return null;
                }
                else if (coroutine != null && coroutine.MoveNext())
                {
                    yield return coroutine.Current;
                }
                else
                {
                    running = false;
                }
            }
            if (Finished != null)
            {
                Finished(stopped);
            }
        }
    }

    public static TaskState CreateTask(IEnumerator coroutine)
    {
        return new TaskState(coroutine);
    }
}
