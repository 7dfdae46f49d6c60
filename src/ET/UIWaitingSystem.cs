/*
 * Waiting overlay that closes itself after 15 seconds unless it is destroyed first. InitUI stores
 * a fresh cancellation token and starts coTimeOut with it. Destroying the component cancels that
 * token, so an earlier close stops the timeout from clearing the purchase flag or closing the
 * window again.
 */
using DG.Tweening;
using FairyGUI;
using System.Threading;
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIWaitingAwakeSystem : AwakeSystem<UIWaiting>
	{
		protected override void Awake(UIWaiting self)
		{
			self.InitUI();
		}
	}

	[ObjectSystem]
	public class UIWaitingDestroySystem : DestroySystem<UIWaiting>
	{
		protected override void Destroy(UIWaiting self)
		{
			self.Destroy();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIWaiting))]
	public static class UIWaitingSystem
	{
		public static void InitUI(this UIWaiting self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;

			ETCancellationToken cancellationTokenSource = new ETCancellationToken();
			self.CancellationToken = cancellationTokenSource;
			self.coTimeOut(cancellationTokenSource).Coroutine();
		}

		public static async ETTask coTimeOut(this UIWaiting self, ETCancellationToken cancellationToken)
		{
			await TimerComponent.Instance.WaitAsync(15000, cancellationToken);

			// A cancelled wait returns here, so neither the purchase flag nor the window is
			// touched.
			if (ETTaskHelper.IsCancel(cancellationToken)) return;

			//IAP取消
			IAPComponent.Instance.m_PurchaseInProgress = false;
			UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIWaiting);
		}

		public static void Destroy(this UIWaiting self)
		{
			self.Cancel();
		}

		static void Cancel(this UIWaiting self)
		{
			self.CancellationToken?.Cancel();
			// Clearing the field makes a second Cancel call do nothing.
			self.CancellationToken = null;
		}
	}
}
