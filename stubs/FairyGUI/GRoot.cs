// Stand-in for FairyGUI's GRoot (library not available here): the root every screen is added to, plus the stand-in-only Find/Tap that play a touch.
using UnityEngine;

namespace FairyGUI
{
    public class GRoot : GComponent
    {
        public static GRoot inst { get; } = new GRoot();

        // The object under the last touch (FairyGUI reads it in stage touch listeners).
        public GObject touchTarget { get; private set; }

        static GRoot()
        {
            Engine.OnReset += () => inst.Clear();
        }

        GRoot()
        {
            name = "GRoot";
            SetSize(Screen.width, Screen.height);
        }

        void Clear()
        {
            foreach (var c in children) c.parent = null;
            children.Clear();
            touchTarget = null;
            SetSize(Screen.width, Screen.height);
        }

        // Stand-in only. "Screen/child/3/grandchild": the first segment names a visible child of the root
        // (the topmost, i.e. last added, of that name); the next ones are child names, or indexes (list items).
        public GObject Find(string path)
        {
            var parts = path.Split('/');
            GObject cur = null;
            for (int i = children.Count - 1; i >= 0; i--)
                if (children[i].name == parts[0] && children[i].visible) { cur = children[i]; break; }
            for (int i = 1; i < parts.Length && cur != null; i++)
            {
                if (cur is not GComponent com) return null;
                if (int.TryParse(parts[i], out var index))
                    cur = index >= 0 && index < com.numChildren ? com.GetChildAt(index) : null;
                else
                    cur = com.GetChild(parts[i]);
            }
            return cur;
        }

        // Stand-in only. A touch on the object at path: when it and all its parents are visible and touchable,
        // sets touchTarget, fires the stage's onTouchBegin, then the click: onClick of the target and of each
        // parent in turn (the click bubbles, as in FairyGUI), a Check button flipping its selected state first.
        // Returns the target, or null when it is missing or cannot be touched.
        public GObject Tap(string path)
        {
            var target = Find(path);
            if (target == null) return null;
            for (var o = target; o != null; o = o.parent)
                if (!o.visible || !o.touchable) return null;

            touchTarget = target;
            Stage.inst.onTouchBegin.Call();

            var chain = new System.Collections.Generic.List<GObject>();
            for (var o = target; o != null && o != this; o = o.parent) chain.Add(o);
            foreach (var o in chain)
            {
                (o as GButton)?.Clicked();
                o.onClick.Call();
            }
            return target;
        }
    }
}
