// Stand-in for the ET framework's World and Singleton (library not available here): the process-wide singletons, ticked by the game's Update and torn down by Close.
using System;
using System.Collections.Generic;

namespace ET
{
    internal interface ISingleton
    {
        void Destroy();
    }

    internal interface ISingletonUpdate
    {
        void Update();
    }

    public abstract class Singleton<T> : ISingleton where T : Singleton<T>, new()
    {
        public static T Instance { get; private set; }

        internal void Register() => Instance = (T)this;

        void ISingleton.Destroy()
        {
            if (Instance == this) Instance = null;
            Dispose();
        }

        protected virtual void Dispose() { }
    }

    public static class World
    {
        static readonly List<ISingleton> singletons = new List<ISingleton>();

        public static T AddSingleton<T>() where T : Singleton<T>, new()
        {
            if (Singleton<T>.Instance != null) throw new Exception($"singleton {typeof(T).Name} already added");
            T singleton = new T();
            singleton.Register();
            singletons.Add(singleton);
            return singleton;
        }

        // One tick, singletons in the order they were added (entity update systems, then timers).
        public static void Update()
        {
            foreach (ISingleton singleton in singletons.ToArray())
            {
                if (singleton is ISingletonUpdate update) update.Update();
            }
        }

        // No singleton of this game works at late update or frame end.
        public static void LateUpdate() { }

        public static void FrameFinishUpdate() { }

        // Disposes the singletons in reverse order (the root scene and its entities first), so a new
        // start finds an empty world.
        public static void Close()
        {
            for (int i = singletons.Count - 1; i >= 0; i--) singletons[i].Destroy();
            singletons.Clear();
            ETTask.ClearExceptionHandler();
        }
    }
}
