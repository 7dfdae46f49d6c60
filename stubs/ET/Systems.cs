// Stand-in for the ET framework's entity markers and system bases (library not available here): a system class marked [ObjectSystem] is found by EventSystem.Add and run for its entity type (load systems run on a code reload, which never happens here).
using System;

namespace ET
{
    public interface IAwake { }
    public interface IAwake<A> { }
    public interface IAwake<A, B> { }
    public interface IUpdate { }
    public interface IDestroy { }
    public interface ILoad { }

    internal interface ISystemType
    {
        Type Type();
    }

    internal interface IAwakeSystem : ISystemType { void Run(Entity e); }
    internal interface IAwakeSystem<A> : ISystemType { void Run(Entity e, A a); }
    internal interface IAwakeSystem<A, B> : ISystemType { void Run(Entity e, A a, B b); }
    internal interface IUpdateSystem : ISystemType { void Run(Entity e); }
    internal interface IDestroySystem : ISystemType { void Run(Entity e); }
    internal interface ILoadSystem : ISystemType { void Run(Entity e); }

    public abstract class AwakeSystem<T> : IAwakeSystem where T : Entity, IAwake
    {
        Type ISystemType.Type() => typeof(T);
        void IAwakeSystem.Run(Entity e) => Awake((T)e);
        protected abstract void Awake(T self);
    }

    public abstract class AwakeSystem<T, A> : IAwakeSystem<A> where T : Entity, IAwake<A>
    {
        Type ISystemType.Type() => typeof(T);
        void IAwakeSystem<A>.Run(Entity e, A a) => Awake((T)e, a);
        protected abstract void Awake(T self, A a);
    }

    public abstract class AwakeSystem<T, A, B> : IAwakeSystem<A, B> where T : Entity, IAwake<A, B>
    {
        Type ISystemType.Type() => typeof(T);
        void IAwakeSystem<A, B>.Run(Entity e, A a, B b) => Awake((T)e, a, b);
        protected abstract void Awake(T self, A a, B b);
    }

    public abstract class UpdateSystem<T> : IUpdateSystem where T : Entity, IUpdate
    {
        Type ISystemType.Type() => typeof(T);
        void IUpdateSystem.Run(Entity e) => Update((T)e);
        protected abstract void Update(T self);
    }

    public abstract class DestroySystem<T> : IDestroySystem where T : Entity, IDestroy
    {
        Type ISystemType.Type() => typeof(T);
        void IDestroySystem.Run(Entity e) => Destroy((T)e);
        protected abstract void Destroy(T self);
    }

    public abstract class LoadSystem<T> : ILoadSystem where T : Entity, ILoad
    {
        Type ISystemType.Type() => typeof(T);
        void ILoadSystem.Run(Entity e) => Load((T)e);
        protected abstract void Load(T self);
    }
}
