/*
 * Shows a reward popup for a coin amount and a dice amount passed in as RewardShowData. InitUI
 * hides both reward slots and wires COLLECT to close the window. Only when the show data is a
 * RewardShowData does ShowRewards run. It reveals each slot with a positive amount, fills its text
 * and icons, and spreads the slots apart when both are present.
 */
using FairyGUI;
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIRewardAwakeSystem : AwakeSystem<UIReward>
	{
		protected override void Awake(UIReward self)
		{
			self.InitUI();
		}
	}

	/// <summary>
	/// Show data for the reward window; a zero or negative amount keeps that reward hidden.
	/// </summary>
	public class RewardShowData
	{
		public int coin;
		public int dice;
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIReward))]
	public static class UIRewardSystem
	{
		public static void InitUI(this UIReward self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
			self.btnCollect = self.mPanel.GetChild("btnCollect").asButton;
			self.btnCollect.title = "COLLECT";
			self.btnCollect.onClick.Set(
				() =>
				{
					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIReward);
				});

			self.mPanel.GetChild("txtTip").asTextField.text = "We have prepared an exciting\nreward package for you!";

			self.reward_1 = self.mPanel.GetChild("reward_1").asCom;
			self.reward_2 = self.mPanel.GetChild("reward_2").asCom;
			self.reward_1.visible = false;
			self.reward_2.visible = false;

			var data = uiWindow.showData.data as RewardShowData;
			if(data != null)
			{
				self.ShowRewards(data.coin, data.dice);
			}
		}

		static void ShowRewards(this UIReward self, int coin, int dice)
		{
			int offX = 0;
			// The slots move apart only when both rewards appear, e.g. coin 500 and dice 3 shift
			// reward_1 160 left and reward_2 160 right; a single reward keeps its authored
			// position.
			if(coin > 0 && dice > 0)
			{
				offX = 160;
			}
			if(dice > 0)
			{
				self.reward_1.visible = true;
				self.reward_1.GetChild("txtNum").asTextField.text = dice.ToString();
				self.reward_1.GetChild("img_reward").asLoader.url = "ui://UIMainPackage/dice4";
				self.reward_1.GetChild("icon").asLoader.url = "ui://UIMainPackage/icon_dice_s";
				GGraph effect = self.reward_1.GetChild("effect").asGraph;
				DataMgr.LoadGameObject<GameObject>("EffectEventBg",
						(ret) =>
						{
							GameObject go = GameObject.Instantiate(ret);
							// The background effect is drawn at half size, and its wrapper is
							// offset by -32, -38 after being attached.
							go.transform.localScale = Vector3.one * 0.5f;
							GoWrapper wrapper = new GoWrapper(go);
							effect.SetNativeObject(wrapper);
							wrapper.SetXY(wrapper.x - 32, wrapper.y - 38);
						}, false);
			}
			if(coin > 0)
			{
				self.reward_2.visible = true;
				string cashStr = string.Format("{0:N0}", coin);
				self.reward_2.GetChild("txtNum").asTextField.text = cashStr;
				self.reward_2.GetChild("img_reward").asLoader.url = "ui://UIMainPackage/coin4";
				self.reward_2.GetChild("icon").asLoader.url = "ui://UIMainPackage/icon_cash_s";
				GGraph effect = self.reward_2.GetChild("effect").asGraph;
				DataMgr.LoadGameObject<GameObject>("EffectEventBg",
						(ret) =>
						{
							GameObject go = GameObject.Instantiate(ret);
							go.transform.localScale = Vector3.one * 0.5f;
							GoWrapper wrapper = new GoWrapper(go);
							effect.SetNativeObject(wrapper);
							wrapper.SetXY(wrapper.x - 32, wrapper.y - 38);
						}, false);
			}

			// The shift is also applied to hidden slots, which leaves them in place because offX
			// stays 0 unless both are shown.
			self.reward_1.SetXY(self.reward_1.x - offX, self.reward_1.y);
			self.reward_2.SetXY(self.reward_2.x + offX, self.reward_2.y);
		}
	}
}
