// Part of the FairyGUI stand-in (library not available here): runs tweens, transitions and typing on the engine stand-in's simulated clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    internal static class Clock
    {
        // Each job advances by the frame's deltaTime and answers true when it is finished.
        static readonly List<Func<float, bool>> jobs = new List<Func<float, bool>>();

        static Clock()
        {
            Engine.OnFrame += Tick;
            Engine.OnReset += jobs.Clear;
        }

        internal static void Add(Func<float, bool> job) => jobs.Add(job);

        internal static void Remove(Func<float, bool> job) => jobs.Remove(job);

        static void Tick()
        {
            foreach (var job in jobs.ToArray())
            {
                if (!jobs.Contains(job)) continue;
                bool done;
                try { done = job(Time.deltaTime); }
                catch (Exception e)
                {
                    // Like the library: a failing callback is logged and its job dropped; the others go on.
                    Debug.LogException(e);
                    done = true;
                }
                if (done) jobs.Remove(job);
            }
        }
    }
}
