/*
 * Shop window with a coin list and a dice list, switched by one tab button. InitUI caches the
 * panel parts and adds bottom menu and top user child components tagged with UIShop. It picks the
 * starting tab from the show data, then fills both lists. SetTab and the tab's click both end in
 * RefrushList, which reads the button: selected shows dice, unselected shows coins. The render
 * methods fill one cell from its ShopConfig and wire its buy action.
 */
using FairyGUI;
using UnityEngine;


namespace ET
{
	[ObjectSystem]
	public class UIShopAwakeSystem : AwakeSystem<UIShop>
	{
		protected override void Awake(UIShop self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIShop))]
	public static partial class UIShopSystem
	{
		public static void InitUI(this UIShop self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
			self.coinList = self.mPanel.GetChild("coinList").asList;
			self.diceList = self.mPanel.GetChild("diceList").asList;

			self.mMenuComponent = self.AddChild<MenuBottomComponent, GComponent, WindowId>(self.mPanel.GetChild("bottom").asCom, WindowId.UIShop, false);
			self.mTopUserComponent = self.AddChild<TopUserComponent, GComponent, WindowId>(self.mPanel.GetChild("userInfo").asCom, WindowId.UIShop, false);
			
			self.btnTab = self.mPanel.GetChild("btnTab").asButton;
			self.btnTab.onClick.Set(()=> 
			{
				Log.Debug("btnTab selected:" + self.btnTab.selected.ToString());
				self.RefrushList();
			});

			EShopTab eTab = EShopTab.Coin;
			if (uiWindow.showData != null)
			{
				// Show data, when present, has to hold an EShopTab value for this cast; without
				// show data the coin tab opens.
				eTab = (EShopTab)uiWindow.showData.data;
			}
			self.SetTab(eTab);

			self.ShowCoinList();
			self.ShowDiceList();
		}

		public static void SetTab(this UIShop self, EShopTab eShopTab)
		{
			bool isCoin = eShopTab == EShopTab.Coin;
			self.btnTab.selected = !isCoin;

			self.RefrushList();
		}

		/// <summary>
		/// 刷新列表
		/// </summary>
		/// <param name="self"></param>
		static void RefrushList(this UIShop self)
		{
			bool isDice = self.btnTab.selected;
			self.coinList.visible = !isDice;
			self.diceList.visible = isDice;
		}

		public static void RenderCoinListItem(this UIShop self, int index, GObject obj)
		{
			var cfg = (ShopConfig)obj.data;
			var icon = obj.asCom.GetChild("icon").asLoader;
			// Icons follow the cell index, e.g. index 0 loads coin1 and index 2 loads coin3.
			icon.url = "ui://UIMainPackage/" + string.Format("coin{0}",index+1);
			var btnBuy = obj.asCom.GetChild("btnBuy").asButton;
			btnBuy.title = string.Format("${0}", cfg.price_num);
			btnBuy.onClick.Set(() => 
			{
				// Coin packs are bought through IAPComponent with a product id built from the
				// config id, e.g. id 3 gives shopid_3.
				IAPComponent.Instance.PurchaseButtonClick("shopid_" + cfg.id);
			});
			var txtcoinnum = obj.asCom.GetChild("txtName").asTextField;
			txtcoinnum.text = string.Format("{0:N0}", cfg.product_num);
		}

		public static void RenderDiceListItem(this UIShop self, int index, GObject obj)
		{
			var cfg = (ShopConfig)obj.data;
			var icon = obj.asCom.GetChild("icon").asLoader;
			icon.url = "ui://UIMainPackage/" + string.Format("dice{0}", index+1);
			var btnBuy = obj.asCom.GetChild("btnBuy").asButton;
			// Dice are paid for in coins, so the price is cast to int for display.
			btnBuy.title = string.Format("{0:N0}",(int)cfg.price_num);
			btnBuy.onClick.Set(() => 
			{
				UserDataSystem.ShopCoinBuyDice(UserData.Instance, cfg);
			});
			var txtnum = obj.asCom.GetChild("txtName").asTextField;
			txtnum.text = string.Format("X {0}",cfg.product_num);
		}
	}
}
