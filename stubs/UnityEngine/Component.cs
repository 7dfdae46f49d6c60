// Stand-in for Unity's UnityEngine.Component / Behaviour / MonoBehaviour (engine not available here): owner GameObject, lookups, enabled.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            // Copied fields keep pointing into the original tree; Unity's Instantiate remaps such
            // references to the clones.
            var c = (Component)MemberwiseClone();
            c.go = owner;
            c.awoken = false;
            c.started = false;
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabled { get; set; } = true;

        internal bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
