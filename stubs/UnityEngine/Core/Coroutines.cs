// Stand-in for the engine's coroutines and yield instructions (engine stand-in, not Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.realtimeSinceStartup + time; }

        public float waitTime { get; set; }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneWhen;
        internal bool done;

        public bool isDone { get { return done || (doneWhen != null && doneWhen()); } }

        /// <summary>
        /// Jumps straight from 0 to 1 here; Unity reports values in between while the operation
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void Complete() { done = true; completed?.Invoke(this); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waiting;
        internal bool endOfFrame, finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Routine = routine;
            MethodName = methodName;
            stack.Push(routine);
        }
    }

    internal static class Scheduler
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(float at, Action action)> delays = new List<(float, Action)>();

        sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.Owner == (object)owner && which(c)) { c.finished = true; running.Remove(c); }
        }

        // Advances one coroutine until it yields something to wait for.
        static void Step(Coroutine c)
        {
            while (!c.finished)
            {
                if (c.waiting != null)
                {
                    if (!c.waiting()) return;
                    c.waiting = null;
                }
                if (c.Owner == null || !c.Owner.gameObject.activeInHierarchy) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, c.Owner); Finish(c); return; }
                if (c.finished) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (!Wait(c, y)) return;
            }
        }

        static void Finish(Coroutine c) { c.finished = true; running.Remove(c); }

        // Sets what the coroutine waits for; true when it may go on in this same step.
        static bool Wait(Coroutine c, object y)
        {
            switch (y)
            {
                case null:
                    c.waiting = NextFrame();
                    return false;
                case WaitForSeconds w:
                    {
                        float until = Time.time + w.seconds;
                        c.waiting = () => Time.time >= until;
                        return false;
                    }
                case WaitForEndOfFrame _:
                    c.endOfFrame = true;
                    c.waiting = () => false;
                    return false;
                case Coroutine other:
                    c.waiting = () => other.finished;
                    return other.finished;
                case AsyncOperation op:
                    c.waiting = () => op.isDone;
                    return false;
                case CustomYieldInstruction cy:
                    c.waiting = () => !cy.keepWaiting;
                    return false;
                case IEnumerator nested:
                    c.stack.Push(nested);
                    return true;
                default:
                    if (y is IYieldDone d) { c.waiting = () => d.IsDone; return false; }
                    // WaitForFixedUpdate ends up here, so it resumes on the next frame like a null
                    // yield; Unity resumes it after the next fixed-update step.
                    c.waiting = NextFrame();
                    return false;
            }
        }

        static Func<bool> NextFrame()
        {
            int frame = Time.frameCount;
            return () => Time.frameCount > frame;
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.finished && !c.endOfFrame) Step(c);
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished || !c.endOfFrame) continue;
                c.endOfFrame = false;
                c.waiting = null;
                Step(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static void Delay(float t, Action action) { delays.Add((Time.time + t, action)); }

        internal static void RunInvokes()
        {
            foreach ((float at, Action action) d in delays.ToArray())
                if (Time.time >= d.at) { delays.Remove(d); d.action(); }
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.target == null) { invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (i.target.isActiveAndEnabled || i.repeat <= 0f) Messages.Invoke(i.target, i.method, null, false);
            }
        }

        internal static void Clear()
        {
            running.Clear();
            invokes.Clear();
            delays.Clear();
        }
    }

    // Anything the loop can wait for (web requests and the like).
    internal interface IYieldDone
    {
        bool IsDone { get; }
    }
}
