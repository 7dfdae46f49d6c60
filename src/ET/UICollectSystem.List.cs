using FairyGUI;

namespace ET
{
    public static partial class UICollectSystem
    {
        /// <summary>
        /// One item per puzzle row, in table order; the item's data is its row.
        /// </summary>
        static void ShowList(this UICollect self)
        {
            self.listView.RemoveChildrenToPool();
            var rows = DataMgr.tables.TbPuzzleConfig.DataList;
            for (int i = 0; i < rows.Count; i++)
            {
                GObject obj = self.listView.AddItemFromPool();
                obj.data = rows[i];
                self.RenderListItem(i, obj);
            }
        }
    }
}
