// Stand-in for DOTween (DG.Tweening), not the library: tweens that move their value over game time on
// the engine stand-in's loop, then call OnComplete. Only the members the game scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart = 0, Yoyo = 1, Incremental = 2 }

    public enum Ease { Unset = 0, Linear = 1, InQuad = 5, OutQuad = 6, InOutQuad = 7 }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, killed;
        internal TweenCallback onComplete;

        internal abstract void Apply(float t);

        internal abstract void Flip();

        internal void Step(float dt)
        {
            if (!playing || killed) return;
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(Eased(t));
            if (t < 1f) return;
            loopsDone++;
            // LoopType.Incremental is handled here like Restart, so each loop runs between the
            // same from and to values again. In DOTween, each Incremental loop instead adds on the
            // change made by the previous loop.
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = 0f;
                if (loopType == LoopType.Yoyo) Flip();
                return;
            }
            killed = true;
            playing = false;
            onComplete?.Invoke();
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        public bool IsPlaying() { return playing && !killed; }

        public bool IsActive() { return !killed; }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { Apply(1f); onComplete?.Invoke(); }
            killed = true;
            playing = false;
        }

        public void Pause() { playing = false; }

        public void Play() { if (!killed) playing = true; }

        public YieldInstruction WaitForCompletion() { return new WaitForTween(this); }

        // The loop runs it as a nested routine: one frame a step until the tween ends.
        sealed class WaitForTween : YieldInstruction, System.Collections.IEnumerator
        {
            readonly Tween tween;

            public WaitForTween(Tween tween) { this.tween = tween; }

            public object Current { get { return null; } }

            public bool MoveNext() { return !tween.killed; }

            public void Reset() { }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T from, to;
        bool begun;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T to, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            this.lerp = lerp;
        }

        void Begin()
        {
            if (begun) return;
            begun = true;
            from = getter();
        }

        internal override void Apply(float t)
        {
            Begin();
            setter(lerp(from, to, t));
        }

        internal override void Flip()
        {
            T f = from;
            from = to;
            to = f;
        }

        // Starts from the end value and goes to the current one.
        internal void SwapToFrom()
        {
            Begin();
            Flip();
            setter(from);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            EngineLoop.FrameUpdate -= Update;
            EngineLoop.FrameUpdate += Update;
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                try { t.Step(Time.deltaTime); }
                catch (Exception e) { t.killed = true; Debug.LogWarning("DOTween: a tween's target failed and the tween was killed: " + e.Message); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener<Color>(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>
        /// This stub sets the loops and loop type at any time, even on a tween that is already
        /// running. In DOTween, SetLoops has no effect once the tween has started.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static Tweener From(this Tweener t)
        {
            t.GetType().GetMethod("SwapToFrom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(t, null);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Fade(DOGetter<Color> get, DOSetter<Color> set, float alpha, float duration)
        {
            Color end = get();
            end.a = alpha;
            return DOTween.To(get, set, end, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration) { return Fade(() => target.color, c => target.color = c, endValue, duration); }

        public static Tweener DOFade(this Graphic target, float endValue, float duration) { return Fade(() => target.color, c => target.color = c, endValue, duration); }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) { return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration); }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) { return DOTween.To(() => target.volume, x => target.volume = x, endValue, duration); }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) { return DOTween.To(() => target.color, c => target.color = c, endValue, duration); }

        /// <summary>
        /// The snapping argument is ignored here, so positions pass through fractional values. In
        /// DOTween, snapping set to true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) { return DOTween.To(() => target.position, v => target.position = v, endValue, duration); }

        /// <summary>
        /// Euler angles are interpolated component by component here, so a turn from 350 to 10
        /// degrees goes 340 degrees the long way round. DOTween's default rotate mode takes the
        /// shortest path instead.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) { return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration); }

        public static Tweener DOScale(this Transform target, float endValue, float duration) { return DOScale(target, new Vector3(endValue, endValue, endValue), duration); }

        /// <summary>
        /// Snapping is ignored here, as in DOMove, unlike DOTween.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        /// <summary>
        /// Snapping is ignored here too, unlike DOTween.
        /// </summary>
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.z, z => { Vector3 p = target.localPosition; p.z = z; target.localPosition = p; }, endValue, duration);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The tween options of float tweens (scripts name the namespace).
    public struct FloatOptions
    {
        public bool snapping;
    }
}
