/*
 * Plays a short map event animation, then hands the node to the matching result window. InitUI
 * starts coPlayEnd without awaiting it. That coroutine picks an effect by event name, waits two
 * seconds and closes this window. It then opens the atlas or coin window by the node's item id,
 * passing the node as show data.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIMapEventAwakeSystem: AwakeSystem<UIMapEvent>
	{
		protected override void Awake(UIMapEvent self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIMapEvent))]
	public static class UIMapEventSystem
	{
		public static void InitUI(this UIMapEvent self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;

			var mapNode = uiWindow.showData.data as MapNode;
			Log.Debug(mapNode.map_event);
			self.coPlayEnd(mapNode).Coroutine();
		}

		public static async ETTask coPlayEnd(this UIMapEvent self, MapNode node)
		{
			string effectRes = "EffectPunish";
			// Unknown event names fall back to the punish effect, and while guiding the amazing
			// effect is used instead.
			if (node.map_event == "event_mystery")
			{
				effectRes = "EffectMystery";
			}
			else if (node.map_event == "event_amazing")
			{
				effectRes = "EffectAmazing";
			}
			else if (node.map_event == "event_punish")
			{
				effectRes = "EffectPunish";
			}

			if (UserData.Instance.IsGuiding)
			{
				effectRes = "EffectAmazing";
			}

			GGraph holder = self.mPanel.GetChild("effect").asGraph;
			DataMgr.LoadGameObject<GameObject>(effectRes,
				(ret)=>
				{
					GoWrapper wrapper = new GoWrapper(GameObject.Instantiate(ret));
					holder.SetNativeObject(wrapper);
				}, false);
			//播放动画
			await TimerComponent.Instance.WaitAsync(2000);

			UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapEvent);

			var showData = new ShowWindowData() { data = node };
			//打开卡片界面
			if (node.item_id == 2001)
			{
				// For item 2001 with a negative value, the atlas window is skipped when
				// LostRandomAtlas returns 0, the value the atlas window treats as no piece;
				// otherwise it opens.
				if ((node.item_value < 0)&&UserDataSystem.LostRandomAtlas(UserData.Instance) == 0)
				{
					Log.Debug("No Atlas Lost!");
				}
				else
				{
					UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIMapAtlas, showData);
				}
			}
			else if (node.item_id == 1001)
			{
				UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIMapCoin, showData);
			}

			if (UserData.Instance.IsGuiding)
			{
				UIGuideHelper.ShowUIGuide();
			}
		}
	}
}
