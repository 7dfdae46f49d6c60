/*
 * Mail window whose only behaviour so far is closing: both the close button and the background
 * close it.
 */
using FairyGUI;
using UnityEngine;
namespace ET
{
	[ObjectSystem]
	public class UIMailAwakeSystem : AwakeSystem<UIMail> 
	{
		protected override void Awake(UIMail self)
        {
			UIMailSystem.InitUI(self);
        }
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIMail))]
	public static class UIMailSystem
	{
		public static void InitUI(this UIMail self)
        {
			var baseWindow = self.Parent as UIWindow;
			self.mPanel = baseWindow.mPanel;
			self.btnClose = self.mPanel.GetChild("btnClose").asButton;
			self.btnClose.onClick.Set(() =>
			{
				UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIMail);
			});
			self.mPanel.GetChild("bg").onClick.Set(() =>
			{
				UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIMail);
			});
		}
	}
}
