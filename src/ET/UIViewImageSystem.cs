/*
 * Preview window for one hall image, whose id arrives as the window's show data. Yes stores that
 * id as the hall atlas and closes the window, and also closes the guide when the guide id is 114;
 * No only closes. A Spine prefab named from the id is shown in the load holder.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIViewImageAwakeSystem : AwakeSystem<UIViewImage>
	{
		protected override void Awake(UIViewImage self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIViewImage))]
	public static class UIViewImageSystem
	{
		public static void InitUI(this UIViewImage self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
			int id = (int)uiWindow.showData.data;

			self.btnYes = self.mPanel.GetChild("btnYes").asButton;
			self.btnYes.onClick.Set(
				() =>
				{
					UserDataSystem.SetHallAtlasId(UserData.Instance, id);
					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIViewImage);
					if(UserDataSystem.GetGuideId(UserData.Instance) == 114)
					{
						UIGuideHelper.CloseUIGuide();
					}
				});

			self.btnNo = self.mPanel.GetChild("btnNo").asButton;
			self.btnNo.onClick.Set(
				() =>
				{
					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIViewImage);
				});

			GGraph holder = self.mPanel.GetChild("load").asGraph;
			GameObject goSpine = DataMgr.LoadGameObject<GameObject>("Spine" + id);
			// When no prefab is returned, the holder stays empty.
			if(goSpine != null)
			{
				GoWrapper wrapper = new GoWrapper(GameObject.Instantiate(goSpine));
				holder.SetNativeObject(wrapper);
			}
		}
	}
}
