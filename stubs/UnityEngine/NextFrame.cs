// Part of the engine stand-in: runs work on the next simulated frame (the store's and Play services' answers); Engine.Reset drops what is pending.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class NextFrame
    {
        static readonly List<Action> pending = new List<Action>();

        static NextFrame()
        {
            Engine.OnFrame += RunPending;
            Engine.OnReset += pending.Clear;
        }

        internal static void Run(Action action) => pending.Add(action);

        static void RunPending()
        {
            var due = pending.ToArray();
            pending.Clear();
            foreach (var action in due)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
