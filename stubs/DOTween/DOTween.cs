// Stand-in for DOTween's DG.Tweening.DOTween (library not available here): creates sequences and advances every live tween on Engine.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { ErrorsOnly }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        static DOTween()
        {
            Engine.OnFrame += Update;
            Engine.OnReset += playing.Clear;
        }

        /// <summary>
        /// Every argument is ignored and nothing happens here, unlike DOTween, whose Init applies
        /// these settings.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Play(s);
            return s;
        }

        internal static void Play(Tween t) => playing.Add(t);

        internal static void Remove(Tween t) => playing.Remove(t);

        static void Update()
        {
            foreach (var t in playing.ToArray())
            {
                if (t.killed) continue;
                try
                {
                    if (t.TargetGone)
                    {
                        t.Kill();
                        continue;
                    }
                    t.elapsed += Time.deltaTime;
                    t.Step(t.elapsed);
                    if (t.completed) playing.Remove(t);
                }
                catch (Exception e)
                {
                    t.Kill();
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The game only imports this namespace; one type keeps it in existence.
    internal struct VectorOptions { }
}
