// Stand-in for Unity's UnityEngine.Transform (engine not available here): hierarchy and local position/rotation/scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        // World position, ignoring rotation: parent's position plus the scaled local offset.
        Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform is null ? value : Vector3.Divide(value - parentTransform.position, parentTransform.lossyScale);
        }

        Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        bool Lenient => go.Lenient;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.destroyed) p = null;
            var world = position;
            var scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            // World rotation is not kept here: localEulerAngles stays as it was, unlike Unity,
            // which also adjusts the local rotation.
            if (worldPositionStays)
            {
                position = world;
                localScale = p is null ? scale : Vector3.Divide(scale, p.lossyScale);
            }
        }

        public Transform GetChild(int index)
        {
            // With Lenient set, an index past the end first creates children named "Child" plus
            // their index up to it, unlike Unity, which throws for an out-of-range index.
            if (index < children.Count || !Lenient) return children[index];
            while (children.Count <= index) NewChild("Child" + children.Count);
            return children[index];
        }

        // Path of child names separated by '/'; on placeholders a missing child is created.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next is null)
                {
                    if (!t.Lenient) return null;
                    next = t.NewChild(part);
                }
                t = next;
            }
            return t;
        }

        Transform NewChild(string childName)
        {
            var child = new GameObject(childName, go.inScene);
            child.transform.SetParent(this, false);
            return child.transform;
        }

        internal void CopyLocal(Transform other)
        {
            localPosition = other.localPosition;
            localEulerAngles = other.localEulerAngles;
            localScale = other.localScale;
        }

        internal void Detach() => parentTransform = null;
    }
}
