// Stand-in for the ET framework's Entity tree (library not available here): children keyed by id, components keyed by type, systems run on add and dispose.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ET
{
    public abstract class Entity
    {
        Entity parent;
        bool isComponent;
        Dictionary<long, Entity> children;
        Dictionary<Type, Entity> components;

        public long Id { get; protected set; }
        internal long InstanceId { get; set; }
        public bool IsDisposed => InstanceId == 0;
        public Entity Parent => parent;
        // The scene this entity belongs to: a scene is its own domain, anything else takes its parent's.
        internal Entity Domain { get; set; }

        public T GetParent<T>() where T : Entity => parent as T;

        public T GetComponent<T>() where T : Entity
        {
            if (components == null || !components.TryGetValue(typeof(T), out Entity c)) return null;
            return (T)c;
        }

        public void RemoveComponent<T>() where T : Entity => GetComponent<T>()?.Dispose();

        public void RemoveChild(long id)
        {
            if (children != null && children.TryGetValue(id, out Entity child)) child.Dispose();
        }

        public T AddComponent<T>() where T : Entity, IAwake, new()
        {
            T e = Attach(new T(), Id, true);
            EventSystem.Instance.Awake(e);
            return e;
        }

        public T AddComponent<T, A>(A a) where T : Entity, IAwake<A>, new()
        {
            T e = Attach(new T(), Id, true);
            EventSystem.Instance.Awake(e, a);
            return e;
        }

        public T AddComponent<T, A, B>(A a, B b) where T : Entity, IAwake<A, B>, new()
        {
            T e = Attach(new T(), Id, true);
            EventSystem.Instance.Awake(e, a, b);
            return e;
        }

        // For a component type known only at run time (a view class found by its attribute).
        public Entity AddComponent(Type type)
        {
            Entity e = Attach((Entity)Activator.CreateInstance(type), Id, true);
            EventSystem.Instance.Awake(e);
            return e;
        }

        public T AddChild<T>() where T : Entity, IAwake, new()
        {
            T e = Attach(new T(), IdGenerater.Instance.GenerateId(), false);
            EventSystem.Instance.Awake(e);
            return e;
        }

        public T AddChild<T, A>(A a) where T : Entity, IAwake<A>, new()
        {
            T e = Attach(new T(), IdGenerater.Instance.GenerateId(), false);
            EventSystem.Instance.Awake(e, a);
            return e;
        }

        /// <summary>
        /// isFromPool is ignored in this stub, and the child is always made with new, whereas ET
        /// takes it from its object pool when the flag is true.
        /// </summary>
        public T AddChild<T, A, B>(A a, B b, bool isFromPool = false) where T : Entity, IAwake<A, B>, new()
        {
            T e = Attach(new T(), IdGenerater.Instance.GenerateId(), false);
            EventSystem.Instance.Awake(e, a, b);
            return e;
        }

        internal T Attach<T>(T e, long id, bool asComponent) where T : Entity
        {
            e.Id = id;
            if (asComponent)
            {
                components ??= new Dictionary<Type, Entity>();
                if (components.ContainsKey(e.GetType())) throw new Exception($"{GetType().Name} already has a {e.GetType().Name}");
                components[e.GetType()] = e;
            }
            else
            {
                (children ??= new Dictionary<long, Entity>())[id] = e;
            }
            e.parent = this;
            e.isComponent = asComponent;
            if (!(e is Scene)) e.Domain = Domain;
            if (e.InstanceId == 0) e.InstanceId = IdGenerater.Instance.GenerateInstanceId();
            EventSystem.Instance.Register(e);
            return e;
        }

        // Children and components go first, then the destroy systems, then the entity leaves its parent.
        public virtual void Dispose()
        {
            if (IsDisposed) return;
            InstanceId = 0;
            if (children != null)
                foreach (Entity child in children.Values.ToList()) child.Dispose();
            if (components != null)
                foreach (Entity component in components.Values.ToList()) component.Dispose();
            children = null;
            components = null;
            if (this is IDestroy) EventSystem.Instance?.Destroy(this);
            if (parent != null)
            {
                if (isComponent) parent.components?.Remove(GetType());
                else parent.children?.Remove(Id);
            }
            parent = null;
            Domain = null;
        }
    }
}
