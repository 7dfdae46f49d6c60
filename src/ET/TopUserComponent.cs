/*
 * Runs the top user bar. It shows cash, dice and name read from UserData at awake, two buttons
 * that open the shop on a tab, and a slide-out menu holding mail and settings. The menu state is
 * isOpenMenu: openTrans played forward opens the menu and played in reverse closes it. A close can
 * come from btnMenu, from a menu item click or from any stage touch outside the menu. Awake adds a
 * stage-wide touch handler and Destroy removes it, so the two must stay paired. TweenToCash and
 * TweenToDice update the counters later.
 */
using FairyGUI;
using UnityEngine;

namespace ET
{
	public class TopUserComponent: Entity, IAwake<GComponent, WindowId>, IDestroy
	{
		public GComponent mPanel;

		public WindowId openWindowId;

		public GComponent menuBtns;

		/// <summary>
		/// Logical menu state; it flips at the click, before the transition finishes.
		/// </summary>
		public bool isOpenMenu;
		public Transition openTrans;
		
		public GButton btnAddCash;
		public GButton btnAddDice;
		public GButton btnMenu;
		public GButton btnMail;
		public GButton btnSetting;

		public GTextField txtCash;
		public GTextField txtDice;
		public GTextField txtUserName;
	}

    [ObjectSystem]
    public class TopUserComponentAwakeSystem : AwakeSystem<TopUserComponent, GComponent, WindowId>
    {
        protected override void Awake(TopUserComponent self, GComponent component, WindowId windowId)
        {
			TopUserComponentSystem.Awake(self, component, windowId);
        }
    }

    [ObjectSystem]
    public class TopUserComponentDestroySystem : DestroySystem<TopUserComponent>
    {
        protected override void Destroy(TopUserComponent self)
        {
			TopUserComponentSystem.Destroy(self);
        }
    }

	public static class TopUserComponentSystem
	{
		public static void Awake(this TopUserComponent self, GComponent component, WindowId windowId)
		{
			self.mPanel = component;
			self.openWindowId = windowId;

			var userInfo = UserData.Instance.userInfo;

			self.txtCash = self.mPanel.GetChild("cashNum").asTextField;
			// "N0" adds group separators and no decimals; e.g. 1234567 shows as "1,234,567" under
			// an English culture.
			self.txtCash.text = string.Format("{0:N0}", userInfo.cash);
			self.txtDice = self.mPanel.GetChild("diceNum").asTextField;
			self.txtDice.text = userInfo.dice.ToString();
			self.txtUserName = self.mPanel.GetChild("userName").asTextField;
			self.txtUserName.text = userInfo.userName;
			self.btnAddCash = self.mPanel.GetChild("btn_addcash").asButton;
			// If the shop is already open, only its tab changes. Otherwise the shop opens with the
			// tab passed in ShowWindowData.data, and the host window closes after it. The dice
			// button below does the same with the Dice tab.
			self.btnAddCash.onClick.Set(()=>{
				var ui = UIManageSystem.Get(UIManage.Instance, WindowId.UIShop);
				if(ui != null)
				{
					UIShopSystem.SetTab(ui.GetComponent<UIShop>(), EShopTab.Coin);
				}
				else
				{
					var showData = new ShowWindowData();
					showData.data = EShopTab.Coin;
					UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIShop, showData);
					UIManageSystem.CloseUI(UIManage.Instance, windowId);
				}
			});
			self.btnAddDice = self.mPanel.GetChild("btn_adddice").asButton;
			self.btnAddDice.onClick.Set(()=>{
				var ui = UIManageSystem.Get(UIManage.Instance, WindowId.UIShop);
				if(ui != null)
				{
					UIShopSystem.SetTab(ui.GetComponent<UIShop>(), EShopTab.Dice);
				}
				else
				{
					var showData = new ShowWindowData();
					showData.data = EShopTab.Dice;
					UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIShop, showData);
					UIManageSystem.CloseUI(UIManage.Instance, windowId);
				}
			});

			self.btnMenu = self.mPanel.GetChild("btn_menu").asButton;
			self.menuBtns = self.mPanel.GetChild("menuBtns").asCom;
			self.openTrans = self.mPanel.GetTransition("openTrans");
			self.btnMenu.onClick.Set(()=>{
				// Any running play is stopped first, so a quick second click turns the menu around
				// instead of stacking plays.
				self.openTrans.Stop();
				if(!self.isOpenMenu)
				{
					// Mail and settings become touchable only in the completion callback, and they
					// are made untouchable before the reverse play. So once the menu has been
					// closed, they take clicks only after an open completes.
					self.openTrans.Play(()=>{
						self.btnMail.touchable = true;
						self.btnSetting.touchable = true;
					});
				}
				else
				{
					self.btnMail.touchable = false;
					self.btnSetting.touchable = false;
					self.openTrans.PlayReverse();
				}
				self.isOpenMenu = !self.isOpenMenu;
			});
			//menu
			self.btnMail = self.menuBtns.GetChild("btn_mail").asButton;
			self.btnMail.onClick.Set(()=>{
				self.HideMenu();
				UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIMail);
			});
			self.btnSetting = self.menuBtns.GetChild("btn_settings").asButton;
			self.btnSetting.onClick.Set(()=>{
				self.HideMenu();
				UIManageSystem.ShowUI(UIManage.Instance, WindowId.UISetting);
			});

			// Removal in Destroy matches this entry because a delegate for the same method and the
			// same self compares equal.
			Stage.inst.onTouchBegin.Add(self.StageTouchBegin);
		}

		public static void Destroy(this TopUserComponent self)
		{
			Stage.inst.onTouchBegin.Remove(self.StageTouchBegin);
		}

		public static void StageTouchBegin(this TopUserComponent self, EventContext context)
		{
			var obj = GRoot.inst.touchTarget;
			// A touch anywhere outside the menu buttons closes the menu. Touches on btnMenu are
			// left to its own click, which opens or closes the menu.
			if(!self.menuBtns.IsAncestorOf(obj) && obj != self.btnMenu && !self.btnMenu.IsAncestorOf(obj))
			{
				self.HideMenu();
			}
		}

		static void HideMenu(this TopUserComponent self)
		{
			// Does nothing when the menu is already closed. Otherwise it clears the flag first,
			// then takes the same steps as btnMenu's close branch.
			if(self.isOpenMenu)
			{
				self.isOpenMenu = false;
				self.openTrans.Stop();
				self.btnMail.touchable = false;
				self.btnSetting.touchable = false;
				self.openTrans.PlayReverse();
			}
		}

		public static void TweenToCash(this TopUserComponent self, int start, int end)
		{
			// Counts linearly from start to end over 1 s and floors each frame's value; e.g. 100
			// to 200 shows 150 at 0.5 s.
			GTween.To(start, end, 1f).SetEase(EaseType.Linear)
			.OnUpdate((tweener)=>{
				self.txtCash.text = string.Format("{0:N0}", Mathf.Floor(tweener.value.x));
			});
		}

		public static void TweenToDice(this TopUserComponent self, int start, int end)
		{
			// Sets the final count at once, formatted with group separators.
			self.txtDice.text = string.Format("{0:N0}", Mathf.Floor(end));
		}
	}
}
