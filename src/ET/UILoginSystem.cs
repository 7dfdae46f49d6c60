/*
 * Login screen with a single button that opens the hall and then closes the login window.
 */
using FairyGUI;
namespace ET
{
	[ObjectSystem]
	public class UILoginAwakeSystem : AwakeSystem<UILogin> 
	{
		protected override void Awake(UILogin self)
        {
			UILoginSystem.InitUI(self);
        }
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UILogin))]
	public static class UILoginSystem
	{
		public static void InitUI(this UILogin self)
        {
			var baseWindow = self.Parent as UIWindow;
			self.mPanel = baseWindow.mPanel;
			self.btnLogin = self.mPanel.GetChild("btnLogin").asButton;
			self.btnLogin.onClick.Set(() =>
			{
				// The hall is opened before the login window is closed.
				UIManageSystem.ShowUI(UIManage.Instance,WindowId.UIHall);
				UIManageSystem.CloseUI(UIManage.Instance,WindowId.UILogin);
			});
		}

		
	}
}
