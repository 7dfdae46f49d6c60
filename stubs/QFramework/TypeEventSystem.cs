// Stand-in for QFramework's TypeEventSystem (library not available here): handlers registered per event type, Send calls those of the event's type, Dispose drops them all.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public class TypeEventSystem : IDisposable
    {
        readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        public void Register<T>(Action<T> onEvent)
        {
            handlers.TryGetValue(typeof(T), out var existing);
            handlers[typeof(T)] = Delegate.Combine(existing, onEvent);
        }

        public void Send<T>(T e)
        {
            if (handlers.TryGetValue(typeof(T), out var existing))
                (existing as Action<T>)?.Invoke(e);
        }

        public void Dispose() => handlers.Clear();
    }
}
