// Stand-in for FairyGUI's GTween / GTweener / TweenValue / EaseType (library not available here): float tweens over simulated time.
using System;

namespace FairyGUI
{
    public delegate void GTweenCallback();

    public delegate void GTweenCallback1(GTweener tweener);

    public enum EaseType
    {
        Linear,
        QuadOut,
    }

    public class TweenValue
    {
        public float x;
    }

    public static class GTween
    {
        // Starts now; every frame moves value.x from start towards end and calls OnUpdate; at the end OnComplete.
        public static GTweener To(float startValue, float endValue, float duration)
        {
            var tweener = new GTweener(startValue, endValue, duration);
            Clock.Add(tweener.Advance);
            return tweener;
        }
    }

    public class GTweener
    {
        readonly float start, end, duration;
        float elapsed;
        EaseType ease = EaseType.QuadOut;
        GTweenCallback1 onUpdate;
        GTweenCallback onComplete;
        GObject target;
        Action<float> apply;

        public TweenValue value { get; } = new TweenValue();

        internal GTweener(float start, float end, float duration)
        {
            this.start = start;
            this.end = end;
            this.duration = duration;
            value.x = start;
        }

        public GTweener SetEase(EaseType value)
        {
            ease = value;
            return this;
        }

        public GTweener OnUpdate(GTweenCallback1 callback)
        {
            onUpdate = callback;
            return this;
        }

        public GTweener OnComplete(GTweenCallback callback)
        {
            onComplete = callback;
            return this;
        }

        // A tween of one of the object's own values; it stops when the object is disposed.
        internal GTweener SetTarget(GObject target, Action<float> apply)
        {
            this.target = target;
            this.apply = apply;
            return this;
        }

        internal bool Advance(float dt)
        {
            if (target != null && target.isDisposed) return true;
            elapsed += dt;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            float k = ease == EaseType.Linear ? t : 1 - (1 - t) * (1 - t);
            value.x = start + (end - start) * k;
            apply?.Invoke(value.x);
            onUpdate?.Invoke(this);
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }
    }
}
