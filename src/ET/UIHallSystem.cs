/*
 * Builds the hall screen: the bottom menu and the user header as child components, a first-pay
 * button, and an animated atlas model picked by the player's hall atlas id.
 */
using FairyGUI;
using UnityEngine;
namespace ET
{
	[ObjectSystem]
	public class UIHallAwakeSystem : AwakeSystem<UIHall> 
	{
		protected override void Awake(UIHall self)
        {
			UIHallSystem.InitUI(self);
        }
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIHall))]
	public static class UIHallSystem
	{
		public static async void InitUI(this UIHall self)
        {
			var window = self.Parent as UIWindow;
			self.mPanel = window.mPanel;
			self.mMenuComponent = self.AddChild<MenuBottomComponent,GComponent,WindowId>(self.mPanel.GetChild("bottom").asCom,WindowId.UIHall);
			self.mTopUserComponent = self.AddChild<TopUserComponent,GComponent,WindowId>(self.mPanel.GetChild("userInfo").asCom,WindowId.UIHall);
			
			self.btnFirstPay = self.mPanel.GetChild("btnFirstPay").asButton;
			// The first-pay button is shown only while IsFirstPay is false.
			self.btnFirstPay.visible = !(UserDataSystem.IsFirstPay(UserData.Instance));
			self.btnFirstPay.onClick.Set(() =>
			{
				UIManageSystem.ShowUI(UIManage.Instance,WindowId.UIFirstPay);
			});

			var holder = self.mPanel.GetChild("altas").asGraph;
			var id = UserDataSystem.GetHallAtlasId(UserData.Instance);
			// An atlas id of 0 shows no model; otherwise the prefab Spine plus the id is loaded,
			// e.g. 10010 gives Spine10010, and nothing is shown if the load returns null.
			if (id != 0)
			{
				GameObject go = DataMgr.LoadGameObject<GameObject>("Spine"+id);
				if (go !=null)
				{
					var wrapper = new GoWrapper(GameObject.Instantiate(go));
					holder.SetNativeObject(wrapper);
				}
			}
		}
	}
}
