// Stand-in for FairyGUI's Transition / PlayCompleteCallback (library not available here): a named animation that takes its duration in simulated time.
using System;

namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    // Nothing is drawn, so playing (either way) only takes the time and then calls the callback.
    public class Transition
    {
        readonly float duration;
        readonly Func<float, bool> step;
        float elapsed;
        PlayCompleteCallback onComplete;

        internal string name { get; }
        public bool playing { get; private set; }

        internal Transition(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
            step = Step;
        }

        public void Play() => Start(null);

        public void Play(PlayCompleteCallback onComplete) => Start(onComplete);

        public void PlayReverse() => Start(null);

        public void PlayReverse(PlayCompleteCallback onComplete) => Start(onComplete);

        // Stops at once without calling the callback.
        public void Stop()
        {
            if (!playing) return;
            playing = false;
            onComplete = null;
            Clock.Remove(step);
        }

        void Start(PlayCompleteCallback callback)
        {
            Stop();
            playing = true;
            elapsed = 0;
            onComplete = callback;
            Clock.Add(step);
        }

        bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < duration) return false;
            playing = false;
            var callback = onComplete;
            onComplete = null;
            callback?.Invoke();
            return true;
        }
    }
}
