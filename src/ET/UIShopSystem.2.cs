using FairyGUI;

namespace ET
{
	public static partial class UIShopSystem
	{
		/// <summary>
		/// One item per coin pack (product_type 1), in table order; the item's data is its row.
		/// </summary>
		static void ShowCoinList(this UIShop self)
		{
			self.coinList.RemoveChildrenToPool();
			int index = 0;
			foreach (ShopConfig cfg in DataMgr.tables.TbShopConfig.DataList)
			{
				if (cfg.product_type == (int)ShopProductType.Coin)
				{
					GObject obj = self.coinList.AddItemFromPool();
					obj.data = cfg;
					self.RenderCoinListItem(index, obj);
					index++;
				}
			}
		}

		/// <summary>
		/// One item per dice pack (product_type 2), in table order; the item's data is its row.
		/// </summary>
		static void ShowDiceList(this UIShop self)
		{
			self.diceList.RemoveChildrenToPool();
			int index = 0;
			foreach (ShopConfig cfg in DataMgr.tables.TbShopConfig.DataList)
			{
				if (cfg.product_type == (int)ShopProductType.Dice)
				{
					GObject obj = self.diceList.AddItemFromPool();
					obj.data = cfg;
					self.RenderDiceListItem(index, obj);
					index++;
				}
			}
		}
	}
}
