// Stand-in for FairyGUI's GList / ListItemRenderer (library not available here): items made from the default item URL, reused through a pool.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);

    public class GList : GComponent
    {
        readonly List<GObject> pool = new List<GObject>();

        public string defaultItem { get; set; }
        public ListItemRenderer itemRenderer { get; set; }
        public EventListener onClickItem { get; }

        public GList()
        {
            onClickItem = new EventListener(this);
        }

        // Setting it keeps that many items (made from defaultItem or taken back from the pool, extra ones
        // go to the pool), then calls itemRenderer for each.
        public int numItems
        {
            get => numChildren;
            set
            {
                while (numChildren < value) AddItemFromPool();
                while (numChildren > value) ToPool(children[children.Count - 1]);
                if (itemRenderer != null)
                    for (int i = 0; i < value; i++) itemRenderer(i, children[i]);
            }
        }

        public GObject AddItemFromPool()
        {
            GObject item;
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
