/*
 * Wires the bottom navigation bar that each window embeds. The entity holds the panel and buttons,
 * and its awake system forwards to MenuBottomComponentSystem.Awake. That method sets each button's
 * look and click from the WindowId of the hosting window. Clicks switch windows by closing the
 * host and showing the target through UIManage.
 */
using FairyGUI;

namespace ET
{
	public class MenuBottomComponent: Entity, IAwake<GComponent, WindowId>
	{
		public GComponent mPanel;

		/// <summary>
		/// This is the WindowId passed at awake; the click handlers below use the captured
		/// parameter itself.
		/// </summary>
		public WindowId openWindowId;
		
		public GButton btnStartGame;
		public GButton btnHome;
		public GButton btnCollect;
		public GButton btnShop;
	}

    [ObjectSystem]
    public class MenuBottomComponentAwakeSystem : AwakeSystem<MenuBottomComponent, GComponent, WindowId>
    {
        protected override void Awake(MenuBottomComponent self, GComponent component, WindowId windowId)
        {
			MenuBottomComponentSystem.Awake(self, component, windowId);
        }
    }

	public static class MenuBottomComponentSystem
	{
		public static void Awake(this MenuBottomComponent self, GComponent component, WindowId windowId)
		{
			self.mPanel = component;
			self.openWindowId = windowId;
			var isSelect = false;
			self.btnHome = self.mPanel.GetChild("btnHome").asButton;
			var selectObj = self.btnHome.GetChild("select");
			// The home button's select mark stays hidden in every window.
			selectObj.visible = isSelect;
			// In the hall the home slot becomes the start button: it publishes EnterGameScene on
			// the domain scene, then closes the hall. Guide id 101 shows the guide here.
			if(windowId == WindowId.UIHall)
			{
				self.btnHome.title = "Start Game";
				self.btnHome.icon = "ui://UIMainPackage/icon_start";
				self.btnHome.onClick.Set(()=>{
					Scene scene = self.DomainScene();
					EventSystem.Instance.Publish(scene, new EventCMD.EnterGameScene());
					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIHall);
				});
				if(UserData.Instance.GetGuideId() == 101)
				{
					UIGuideHelper.ShowUIGuide();
				}
			}
			else
			{
				// Outside the hall, the button closes the host window and reopens the hall.
				self.btnHome.title = "Home";
				self.btnHome.icon = "ui://UIMainPackage/icon_home";
				self.btnHome.onClick.Set(()=>{
					UIManageSystem.CloseUI(UIManage.Instance, windowId);
					UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIHall);
				});
			}

			// In the collection window this button shows its select mark and ignores touches, so
			// it cannot reopen the window it is already in. The shop button below follows the same
			// rule.
			isSelect = windowId == WindowId.UICollect;
			self.btnCollect = self.mPanel.GetChild("btnCollect").asButton;
			selectObj = self.btnCollect.GetChild("select");
			selectObj.visible = isSelect;
			self.btnCollect.touchable = !isSelect;
			self.btnCollect.onClick.Set(()=>{
				UIManageSystem.CloseUI(UIManage.Instance, windowId);
				UIManageSystem.ShowUI(UIManage.Instance, WindowId.UICollect);
				// Guide id 112 is closed after the collection window is shown.
				if(UserData.Instance.GetGuideId() == 112)
				{
					UIGuideHelper.CloseUIGuide();
				}
			});

			isSelect = windowId == WindowId.UIShop;
			self.btnShop = self.mPanel.GetChild("btnShop").asButton;
			selectObj = self.btnShop.GetChild("select");
			selectObj.visible = isSelect;
			self.btnShop.touchable = !isSelect;
			self.btnShop.onClick.Set(()=>{
				UIManageSystem.CloseUI(UIManage.Instance, windowId);
				UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIShop);
			});
		}
	}
}
