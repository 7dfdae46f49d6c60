// Stand-in for Unity's UnityEngine.GameObject (engine not available here): components, active state, scene membership, placeholder assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every GameObject in the scene (assets are not in it), in creation order.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        internal bool inScene;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene) scene.Add(this);
            var tr = new Transform();
            tr.go = this;
            components.Add(tr);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        // Placeholders, their clones and everything below them answer lookups leniently.
        internal bool Lenient => placeholder || (transform.parent is not null && transform.parent.gameObject.Lenient);

        public void SetActive(bool value)
        {
            if (active == value) return;
            // No OnEnable or OnDisable message is sent on a change of active state, as Unity would
            // send; activating only wakes components not yet awoken.
            active = value;
            if (value) AwakeTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponentStrict(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        internal Component GetComponent(Type type)
        {
            var found = GetComponentStrict(type);
            if (found is not null) return found;
            // On a placeholder tree a missing concrete component is added and returned, where
            // Unity's GetComponent gives null.
            if (Lenient && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return null;
        }

        // Only the components the object has (no placeholder adds one), as Unity's GetComponents.
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        Component GetComponentStrict(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        internal Component GetComponentInChildren(Type type)
        {
            var found = FindInTree(this, type);
            if (found is null && Lenient && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return found;
        }

        static Component FindInTree(GameObject go, Type type)
        {
            if (!go.activeInHierarchy && go.inScene) return null;
            foreach (var c in go.components)
                if (type.IsInstanceOfType(c)) return c;
            foreach (var child in go.transform.children)
            {
                var found = FindInTree(child.gameObject, type);
                if (found is not null) return found;
            }
            return null;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Transform) return;
            components.Remove(c);
            if (inScene) Engine.Destroyed(c);
            c.destroyed = true;
        }

        // Deep copy of this tree; components are copied field by field (shallow), then woken.
        internal GameObject CloneTree(Transform parent, bool root)
        {
            var copy = new GameObject(root ? name + "(Clone)" : name, true);
            copy.placeholder = placeholder;
            copy.active = active;
            var tr = copy.transform;
            tr.CopyLocal(transform);
            if (parent is not null) tr.SetParent(parent, false);
            for (int i = 1; i < components.Count; i++)
            {
                var c = components[i].CloneFor(copy);
                copy.components.Add(c);
            }
            foreach (var child in transform.children.ToArray())
                child.gameObject.CloneTree(tr, false);
            if (root && copy.activeInHierarchy) copy.AwakeTree();
            return copy;
        }

        void AwakeTree()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (!c.awoken) Engine.Awake(c);
            foreach (var child in transform.children.ToArray())
                child.gameObject.AwakeTree();
        }

        internal void DestroyTree(bool callbacks)
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray())
                child.gameObject.DestroyTree(callbacks);
            if (callbacks && inScene)
                foreach (var c in components.ToArray()) Engine.Destroyed(c);
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            transform.parent?.children.Remove(transform);
            transform.Detach();
            scene.Remove(this);
        }
    }
}
