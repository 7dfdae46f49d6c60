using FairyGUI;

namespace ET
{
	public static partial class UIMapAtlasSystem
	{
		/// <summary>
		/// The nine pieces of the atlas the given piece belongs to (piece 10017 is in atlas 10010):
		/// each item's data is the piece id when collected, else 0; txtCollect counts the held ones.
		/// </summary>
		static void ShowList(this UIMapAtlas self, int atlasId)
		{
			int fullId = atlasId / 10 * 10;
			AtlasInfo atlasInfo = UserDataSystem.GetAtlasInfoById(UserData.Instance, fullId);
			self.listView.RemoveChildrenToPool();
			for (int i = 0; i < 9; i++)
			{
				int id = fullId + 1 + i;
				GObject obj = self.listView.AddItemFromPool();
				obj.data = atlasInfo.collectAtlas.Contains(id) ? id : 0;
				self.RenderListItem(i, obj);
			}
			self.txtCollect.text = string.Format("COLLECT {0}/9", atlasInfo.collectAtlas.Count);
		}
	}
}
