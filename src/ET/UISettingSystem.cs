/*
 * Settings popup whose awake system builds the panel. The close button and the background both
 * close it. The music and sound toggles start as the inverse of the mute flags and flip them on
 * click. The version label shows the app version.
 */
using FairyGUI;

namespace ET
{
	[ObjectSystem]
	public class UISettingAwakeSystem : AwakeSystem<UISetting>
	{
		protected override void Awake(UISetting self)
		{
			self.InitUI();
		}
	}

	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UISetting))]
	public static class UISettingSystem
	{
		public static void InitUI(this UISetting self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
			self.btnClose = self.mPanel.GetChild("btnClose").asButton;
			self.btnClose.onClick.Set(
				() =>
				{
					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UISetting);
				});

			// The background child closes the window too, the same way btnClose does.
			var bg = self.mPanel.GetChild("bg");
			bg.onClick.Set(() => {
				UIManageSystem.CloseUI(UIManage.Instance, WindowId.UISetting);
			});

			self.tabMusic = self.mPanel.GetChild("tabMusic").asButton;
			// Selected means music is on, so the toggle starts as the opposite of MusicMute.
			self.tabMusic.selected = !SoundManage.Instance.MusicMute;
			self.tabMusic.onClick.Set(()=>{ SoundManageSystem.SwitchMusicMute(SoundManage.Instance); });

			self.tabSound = self.mPanel.GetChild("tabSound").asButton;
			self.tabSound.selected = !SoundManage.Instance.SoundMute;
			self.tabSound.onClick.Set(() => { SoundManageSystem.SwitchSoundMute(SoundManage.Instance); });

			self.tabVibrate = self.mPanel.GetChild("tabVibrate").asButton;
			self.tabVibrate.selected = false;
			self.tabVibrate.onClick.Set(() => { });

			self.txtVersion = self.mPanel.GetChild("txtVersion").asTextField;
			self.txtVersion.text = "Version:" + NativeExtern.appVersion;
		}
	}
}
