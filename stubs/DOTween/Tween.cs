// Stand-in for DOTween's core (DG.Tweening): Tween/Tweener, their chained settings
// (OnStart, OnComplete, SetEase), TweenCallback, Ease, RotateMode and DOTween.To,
// plus the engine's hooks DOTween.Step(dt) (once per frame) and DOTween.Reset().
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // OutQuad is the default; InFlash is applied as Linear here.
    public enum Ease { Linear, InFlash, OutQuad }

    // Rotation is interpolated numerically from start to end value.
    public enum RotateMode { Fast }

    public class Tween
    {
        // Null for DOTween.To; else a tween whose target is destroyed is dropped without callbacks.
        readonly UnityEngine.Object target;
        readonly float duration;
        // Called at the start: reads the start value, returns what writes the value for an eased t in [0,1].
        readonly Func<Action<float>> begin;
        Action<float> apply;
        double elapsed;
        bool started;
        internal bool killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onComplete;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        bool TargetGone => !ReferenceEquals(target, null) && target == null;

        internal void Advance(float dt)
        {
            if (TargetGone) { DOTween.Remove(this); return; }
            if (!started)
            {
                started = true;
                if (!Try(() => apply = begin())) return;
                Call(onStart);
                if (killed) return;
                if (TargetGone) { DOTween.Remove(this); return; }
            }
            elapsed += dt;
            if (elapsed + 1e-4 >= duration)
            {
                DOTween.Remove(this);
                if (!Try(() => apply(1f))) return;
                Call(onComplete);
            }
            else
            {
                float t = (float)(elapsed / duration);
                Try(() => apply(ease == Ease.OutQuad ? t * (2f - t) : t));
            }
        }

        // A getter or setter that throws drops the tween (logged), as a safe tween does.
        bool Try(Action a)
        {
            try { a(); return true; }
            catch (Exception e)
            {
                DOTween.Remove(this);
                Logged(e);
                return false;
            }
        }

        // A callback that throws is logged; the frame goes on.
        static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Logged(e); }
        }

        // Kept for tests in Host.Errors, as the engine keeps a script's exception.
        static void Logged(Exception e)
        {
            UnityEngine.Host.Errors.Add(e.ToString());
            UnityEngine.Debug.LogError(e.ToString());
        }

        // Exact end value at t >= 1.
        internal static float Lerp(float a, float b, float t) => t >= 1f ? b : a + (b - a) * t;
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
            : base(target, duration, begin) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float start = getter();
                return t => setter(Tween.Lerp(start, endValue, t));
            });
        }

        internal static void Add(Tween t) => running.Add(t);

        internal static void Remove(Tween t)
        {
            t.killed = true;
            running.Remove(t);
        }

        // Engine hook, once per frame after coroutines: starts the tweens made before this
        // update and advances each by dt. Tweens made during it start at the next one.
        internal static void Step(float dt)
        {
            foreach (Tween t in running.ToArray())
                if (!t.killed) t.Advance(dt);
        }

        // Engine hook (Host.Reset): drops every tween without callbacks.
        internal static void Reset()
        {
            foreach (Tween t in running) t.killed = true;
            running.Clear();
        }
    }
}
