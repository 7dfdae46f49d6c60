/*
 * Opens the rules window. The Awake system builds the panel, either the close button or the
 * background closes it, and the rule text is filled in from a loaded text asset.
 */
using FairyGUI;
namespace ET
{
	[ObjectSystem]
	public class UIGameRuleAwakeSystem : AwakeSystem<UIGameRule> 
	{
		protected override void Awake(UIGameRule self)
        {
			UIGameRuleSystem.InitUI(self);
        }
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIGameRule))]
	public static class UIGameRuleSystem
	{
		public static void InitUI(this UIGameRule self)
        {
			var baseWindow = self.Parent as UIWindow;
			self.mPanel = baseWindow.mPanel;
			self.btnClose = self.mPanel.GetChild("btnClose").asButton;
			self.btnClose.onClick.Set(() =>
			{
				UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIGameRule);
			});
			self.mPanel.GetChild("bg").onClick.Set(() =>
			{
				UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIGameRule);
			});
			GTextField content = self.mPanel.GetChild("ruleCom").asCom.GetChild("content").asTextField;
			
			// The text arrives in a callback, so the content field stays as designed until the
			// asset has loaded.
			DataMgr.LoadGameObject<UnityEngine.TextAsset>("GameRule",(t)=>
			{
				content.text = t.text;
			},false);
			

		}
	}
}
