// Stand-in for DOTween's Tween, Tweener and Sequence (library not available here): values move over simulated time; callbacks fire at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float elapsed;
        internal bool started, completed, killed;
        internal TweenCallback onComplete;

        internal abstract float Duration { get; }

        internal virtual bool TargetGone => false;

        // Captures start values when the tween starts playing.
        internal virtual void Begin() { }

        // Sets the tweened values for time t (0..Duration).
        internal abstract void Goto(float t);

        // Moves to time t and completes the tween once t reaches its end.
        internal void Step(float t)
        {
            if (completed || killed) return;
            if (!started)
            {
                started = true;
                Begin();
            }
            Goto(Math.Min(t, Duration));
            if (t >= Duration)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal void Kill()
        {
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        Vector3 startValue;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            DOTween.Play(this);
        }

        internal override float Duration => duration;

        internal override bool TargetGone => !target;

        internal override void Begin() => startValue = getter();

        // DOTween's default ease, OutQuad.
        internal override void Goto(float t)
        {
            if (!target) return;
            // The ease is fixed here, whereas DOTween lets SetEase pick another; halfway, p = 0.5
            // becomes 0.75.
            float p = duration > 0 ? t / duration : 1;
            p = -p * (p - 2);
            setter(Vector3.LerpUnclamped(startValue, endValue, p));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float length, lastStart;

        internal override float Duration => length;

        public Sequence Append(Tween t) => Add(length, t);

        public Sequence Join(Tween t) => Add(lastStart, t);

        public Sequence AppendCallback(TweenCallback callback) => Add(length, new CallbackTween { onComplete = callback });

        Sequence Add(float at, Tween t)
        {
            DOTween.Remove(t);
            items.Add((at, t));
            lastStart = at;
            length = Math.Max(length, at + t.Duration);
            return this;
        }

        internal override void Goto(float t)
        {
            foreach (var (at, tween) in items)
                if (t >= at && !tween.killed) tween.Step(t - at);
        }

        sealed class CallbackTween : Tween
        {
            internal override float Duration => 0;
            internal override void Goto(float t) { }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        // Only x moves; y and z keep whatever they are while the tween runs.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, () => new Vector3(target.localPosition.x, 0, 0),
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
                new Vector3(endValue, 0, 0), duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, () => new Vector3(0, target.localPosition.y, 0),
                v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z),
                new Vector3(0, endValue, 0), duration);

        /// <summary>
        /// Each Euler angle is lerped on its own here, so 350 to 10 passes 180, whereas DOTween's
        /// default rotate mode takes the shortest way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
    }
}
