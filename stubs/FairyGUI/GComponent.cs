// Stand-in for FairyGUI's GComponent (library not available here): a view object holding named children and transitions.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> children = new List<GObject>();
        internal readonly List<Transition> transitions = new List<Transition>();

        public int numChildren => children.Count;

        public GObject AddChild(GObject child)
        {
            child.parent?.RemoveChild(child);
            children.Add(child);
            child.parent = this;
            return child;
        }

        internal GObject RemoveChild(GObject child)
        {
            if (children.Remove(child)) child.parent = null;
            return child;
        }

        public GObject GetChildAt(int index) => children[index];

        // The first child of that name, or null when there is none.
        public GObject GetChild(string name)
        {
            foreach (var c in children)
                if (c.name == name) return c;
            return null;
        }

        public Transition GetTransition(string name)
        {
            foreach (var t in transitions)
                if (t.name == name) return t;
            return null;
        }

        // Whether obj sits somewhere below this component (not this component itself).
        public bool IsAncestorOf(GObject obj)
        {
            for (var p = obj?.parent; p != null; p = p.parent)
                if (p == this) return true;
            return false;
        }

        public void MakeFullScreen() => SetSize(GRoot.inst.width, GRoot.inst.height);

        public override void Dispose()
        {
            if (isDisposed) return;
            foreach (var t in transitions) t.Stop();
            foreach (var c in children.ToArray()) c.Dispose();
            base.Dispose();
        }
    }
}
