using System;
using FairyGUI;

namespace ET
{
	public static partial class UIShopSystem
	{
		static void ShowCoinList(this UIShop self)
		{
			self.ShowList(self.coinList, ShopProductType.Coin, self.RenderCoinListItem);
		}

		static void ShowDiceList(this UIShop self)
		{
			self.ShowList(self.diceList, ShopProductType.Dice, self.RenderDiceListItem);
		}

		/// <summary>
		/// One item per shop row of the given product type, in table order; the item's data is its row.
		/// </summary>
		static void ShowList(this UIShop self, GList list, ShopProductType type, Action<int, GObject> render)
		{
			list.RemoveChildrenToPool();
			int index = 0;
			foreach (ShopConfig cfg in DataMgr.tables.TbShopConfig.DataList)
			{
				if (cfg.product_type == (int)type)
				{
					GObject obj = list.AddItemFromPool();
					obj.data = cfg;
					render(index, obj);
					index++;
				}
			}
		}
	}
}
