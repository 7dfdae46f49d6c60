/*
 * Minimal window component: an entity under UIWindow whose awake system copies the parent window's
 * panel into mPanel. The other windows in this code follow the same shape, where an AwakeSystem
 * calls InitUI.
 */
using FairyGUI;

namespace ET
{
	[UIView(WindowId.Invaild)]
	[ComponentOf(typeof(UIWindow))]
	public class UI_template: Entity, IAwake
	{
		public GComponent mPanel;
	}

	[ObjectSystem]
	public class UI_templateAwakeSystem : AwakeSystem<UI_template>
	{
		protected override void Awake(UI_template self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UI_template))]
	public static class UI_templateSystem
	{
		public static void InitUI(this UI_template self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
		}
    }
}
