// Stand-in for FairyGUI's EventListener / EventContext / EventCallback0 / EventCallback1 (library not available here).
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public delegate void EventCallback1(EventContext context);

    public class EventContext { }

    public class EventListener
    {
        readonly List<Delegate> callbacks = new List<Delegate>();

        internal EventListener() { }

        // Adding a callback already there moves it to the end instead of adding it twice.
        public void Add(EventCallback1 callback) => AddOnce(callback);
        public void Remove(EventCallback1 callback) => callbacks.Remove(callback);

        // Replaces every callback by this one.
        public void Set(EventCallback0 callback)
        {
            callbacks.Clear();
            AddOnce(callback);
        }

        public void Clear() => callbacks.Clear();

        // Runs the callbacks present when called; a callback may change the list meanwhile.
        internal void Call()
        {
            var context = new EventContext();
            foreach (var cb in callbacks.ToArray())
            {
                if (cb is EventCallback1 cb1) cb1(context);
                else ((EventCallback0)cb)();
            }
        }

        void AddOnce(Delegate callback)
        {
            callbacks.Remove(callback);
            callbacks.Add(callback);
        }
    }
}
