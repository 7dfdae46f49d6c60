// Stand-in for FairyGUI's GList (library not available here): items made from the default item URL, reused through a pool.
using System.Collections.Generic;

namespace FairyGUI
{
    public class GList : GComponent
    {
        readonly List<GObject> pool = new List<GObject>();

        internal string defaultItem { get; set; }

        public GObject AddItemFromPool()
        {
            GObject item;
            // Reused items keep their state here, unlike FairyGUI, whose GetFromPool makes a
            // reused item visible again.
            if (pool.Count > 0)
            {
                item = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                item = UIPackage.CreateObjectFromURL(defaultItem);
            }
            return AddChild(item);
        }

        public void RemoveChildrenToPool()
        {
            foreach (var c in children.ToArray()) ToPool(c);
        }

        void ToPool(GObject item)
        {
            RemoveChild(item);
            pool.Add(item);
        }

        public override void Dispose()
        {
            if (isDisposed) return;
            foreach (var p in pool) p.Dispose();
            pool.Clear();
            base.Dispose();
        }
    }
}
