// Stand-in for the ET framework's EventSystem and AEvent (library not available here): registers [ObjectSystem] systems and [Event(SceneType)] handlers, runs systems on entities, publishes events by scene type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ET
{
    internal interface IEvent
    {
        Type Type { get; }
    }

    public abstract class AEvent<A> : IEvent where A : struct
    {
        Type IEvent.Type => typeof(A);

        protected abstract ETTask Run(Scene scene, A a);

        internal async ETTask Handle(Scene scene, A a)
        {
            try
            {
                await Run(scene, a);
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }
    }

    public class EventSystem : Singleton<EventSystem>, ISingletonUpdate
    {
        readonly struct EventInfo
        {
            public readonly IEvent Handler;
            public readonly SceneType SceneType;
            public EventInfo(IEvent handler, SceneType sceneType) { Handler = handler; SceneType = sceneType; }
        }

        readonly Dictionary<Type, List<object>> systems = new Dictionary<Type, List<object>>();
        readonly Dictionary<Type, List<EventInfo>> events = new Dictionary<Type, List<EventInfo>>();
        // Live entities that have update systems, in the order they were added.
        readonly List<Entity> updates = new List<Entity>();

        public void Add(Dictionary<string, Type> addTypes)
        {
            systems.Clear();
            events.Clear();
            foreach (Type type in addTypes.Values)
            {
                if (type.IsAbstract) continue;
                if (type.GetCustomAttribute<ObjectSystemAttribute>() != null)
                {
                    ISystemType system = (ISystemType)Activator.CreateInstance(type);
                    Get(systems, system.Type()).Add(system);
                }
                IEvent handler = null;
                foreach (EventAttribute attr in type.GetCustomAttributes<EventAttribute>())
                {
                    handler ??= (IEvent)Activator.CreateInstance(type);
                    Get(events, handler.Type).Add(new EventInfo(handler, attr.SceneType));
                }
            }
        }

        static List<V> Get<V>(Dictionary<Type, List<V>> map, Type key)
        {
            if (!map.TryGetValue(key, out List<V> list)) map[key] = list = new List<V>();
            return list;
        }

        // Runs each handler of this event whose [Event] scene type is the scene's (SceneType.None: any scene).
        public void Publish<T>(Scene scene, T a) where T : struct
        {
            if (!events.TryGetValue(typeof(T), out List<EventInfo> list)) return;
            foreach (EventInfo info in list.ToArray())
            {
                if (info.SceneType != scene.SceneType && info.SceneType != SceneType.None) continue;
                ((AEvent<T>)info.Handler).Handle(scene, a).Coroutine();
            }
        }

        internal void Register(Entity e)
        {
            if (e is IUpdate) updates.Add(e);
        }

        void Each<S>(Entity e, Action<S> run)
        {
            if (!systems.TryGetValue(e.GetType(), out List<object> list)) return;
            foreach (object system in list)
            {
                if (!(system is S s)) continue;
                try
                {
                    run(s);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        internal void Awake(Entity e) => Each<IAwakeSystem>(e, s => s.Run(e));
        internal void Awake<A>(Entity e, A a) => Each<IAwakeSystem<A>>(e, s => s.Run(e, a));
        internal void Awake<A, B>(Entity e, A a, B b) => Each<IAwakeSystem<A, B>>(e, s => s.Run(e, a, b));
        internal void Destroy(Entity e) => Each<IDestroySystem>(e, s => s.Run(e));

        // Runs the update systems of every live entity (called from World.Update).
        void ISingletonUpdate.Update()
        {
            updates.RemoveAll(e => e.IsDisposed);
            foreach (Entity e in updates.ToArray())
            {
                if (!e.IsDisposed) Each<IUpdateSystem>(e, s => s.Run(e));
            }
        }
    }
}
