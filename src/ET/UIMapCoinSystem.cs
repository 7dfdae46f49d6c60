/*
 * Shows the coin outcome of a map node. A positive item value is presented as a gain, with a
 * COLLECT button and a background effect; any other value is shown as an income tax that the user
 * taps through. In both cases the displayed balance is read before any change. The node's item
 * value reaches MapEventChangeCoin only when the user confirms, and then the window closes. The
 * awake system runs InitUI as soon as the component is created.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIMapCoinAwakeSystem: AwakeSystem<UIMapCoin>
	{
		protected override void Awake(UIMapCoin self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIMapCoin))]
	public static class UIMapCoinSystem
	{
		public static void InitUI(this UIMapCoin self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;

			self.btnCollect = self.mPanel.GetChild("btnCollect").asButton;
			self.btnCollect.visible = false;

			// self.txtNum is the balance in the score panel; the local txtNum below is the event
			// amount.
			self.txtNum = self.mPanel.GetChild("scorePanel").asCom.GetChild("txtNum").asTextField;
			GTextField txtTax = self.mPanel.GetChild("txtTax").asTextField;
			GTextField txtNum = self.mPanel.GetChild("txtNum").asTextField;
			GTextField txtPay = self.mPanel.GetChild("txtPay").asTextField;
			GTextField txtTip = self.mPanel.GetChild("txtTip").asTextField;
			GLoader   loader = self.mPanel.GetChild("event").asLoader;
			GGraph holder = self.mPanel.GetChild("effect").asGraph;
			GImage imgCoin = self.mPanel.GetChild("coin").asImage;

			MapNode mapNode = uiWindow.showData.data as MapNode;
			if (mapNode.item_value > 0)
			{
				txtTip.text = "Congratulations on obtaining\nthe gold coins!";
				txtNum.text = mapNode.item_value.ToString();

				int cash = UserData.Instance.userInfo.cash;
				string cashStr = string.Format("{0:N0}", cash);
				self.txtNum.text = cashStr;

				imgCoin.visible = true;
				self.btnCollect.visible = true;
				self.btnCollect.title = "COLLECT";
				self.btnCollect.onClick.Set(
					() => 
					{
						UserDataSystem.MapEventChangeCoin(UserData.Instance, mapNode.item_value);
						UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapCoin);
					});

				DataMgr.LoadGameObject<GameObject>("EffectEventBg",
					(ret)=>
					{
						GoWrapper wrapper = new GoWrapper(GameObject.Instantiate(ret));
						holder.SetNativeObject(wrapper);
					}, false);

				DataMgr.LoadGameObject<Sprite>("event_coin_gold",
					(ret) =>
					{
						loader.texture = new NTexture(ret);
					}, false);
			}
			else
			{
				imgCoin.visible = false;
				holder.visible = false;

				txtTip.text = "TAP TO CONTINUE";
				txtTax.text = "INCOME TAX";
				txtPay.text = string.Format("PAY   {0}", mapNode.item_value);

				int cash = UserData.Instance.userInfo.cash;
				string cashStr = string.Format("{0:N0}", cash);
				self.txtNum.text = cashStr;

				DataMgr.LoadGameObject<Sprite>("event_warning",
					(ret) =>
					{
						loader.texture = new NTexture(ret);
					}, false);

				var bg = self.mPanel.GetChild("bg").asCom;
				bg.onClick.Set(
					() =>
					{
						// The tax path passes the item value unchanged, through the same call as
						// the gain path; it is not negated here.
						UserDataSystem.MapEventChangeCoin(UserData.Instance, mapNode.item_value);
						UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapCoin);
					});
			}
		}
	}
}
