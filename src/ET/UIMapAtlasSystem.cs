/*
 * Builds the puzzle-piece popup for a map node: a positive item value gains a random atlas piece,
 * and any other value loses one. InitUI reads the node from the parent window's show data and
 * applies the gain or loss to user data first. It then calls ShowCollect or ShowLoseCollect to set
 * the tip, the middle button and the effect. Both of those wire the button to publish a puzzle
 * refresh and close the window; a zero id leaves it as a plain close button.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using ET.UIEvent;

namespace ET
{
	[FriendOf(typeof(UIWindow))]
	[FriendOf(typeof(UIMapAtlas))]
	public static partial class UIMapAtlasSystem
	{
		public static void InitUI(this UIMapAtlas self)
		{
			UIWindow uiWindow = (self.Parent as UIWindow);
			self.mPanel = uiWindow.mPanel;
			self.listView = self.mPanel.GetChild( "list" ).asList;

			self.txtNum = self.mPanel.GetChild("scorePanel").asCom.GetChild("txtNum").asTextField;
			// Cash is shown with group separators, e.g. 1234567 becomes 1,234,567 under a culture
			// that uses commas.
			string cashStr = string.Format("{0:N0}", UserData.Instance.userInfo.cash);
			self.txtNum.text = cashStr;

			self.txtTip = self.mPanel.GetChild("txtTip").asTextField;
			self.txtCollect = self.mPanel.GetChild("txtCollect").asTextField;
			// Shown when no piece is gained or lost; ShowList sets the atlas's count otherwise.
			self.txtCollect.text = "COLLECT 0/9";

			self.btnMid = self.mPanel.GetChild("btnMid").asButton;
			self.mPanel.GetChild("btnTake").asButton.visible = false;
			self.mPanel.GetChild("btnPay").asButton.visible = false;

			self.mLoader = self.mPanel.GetChild("loader").asLoader;

			int dropAtlasId = 0;
			MapNode mapNode = (uiWindow.showData.data as MapNode);
			// Zero returned from either pick means no atlas was chosen, so user data is left
			// unchanged.
			if (mapNode.item_value > 0)
			{
				dropAtlasId = UserDataSystem.DropRandomAtlas(UserData.Instance);
				if (dropAtlasId != 0)
				{
					UserDataSystem.DropPuzzle(UserData.Instance, dropAtlasId);
					self.ShowCollect(dropAtlasId);
				}
			}
			else
			{
				dropAtlasId = UserDataSystem.LostRandomAtlas(UserData.Instance);
				if (dropAtlasId != 0)
				{
					UserDataSystem.LostPuzzle(UserData.Instance, dropAtlasId);
					self.ShowLoseCollect(dropAtlasId);
				}
			}

			// With no piece chosen, neither Show method ran, so the button only closes the window
			// and publishes no refresh.
			if (dropAtlasId == 0)
			{
				self.btnMid.onClick.Set(() => { UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapAtlas); });
			}
		}

		static void ShowCollect(this UIMapAtlas self, int atlasId)
		{
			self.btnMid.title = "COLLECT";
			self.txtTip.text = "Congratulations on collecting one!";
			// The refresh is published on the domain scene before closing, so listeners see the
			// piece already added in InitUI.
			self.btnMid.onClick.Set(
				() =>
				{
					Scene scene = self.DomainScene();
					EventSystem.Instance.Publish(scene, new RefreshPuzzleComponent() { });

					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapAtlas);
				});

			// The piece sprite name comes from the atlas id, e.g. id 12 loads piece_12, and it is
			// applied in the callback.
			DataMgr.LoadGameObject<Sprite>(string.Format("piece_{0}", atlasId), 
				(ret)=> { self.mLoader.texture = new NTexture(ret); }, false);

			GGraph holder = self.mPanel.GetChild("effect").asGraph;
			DataMgr.LoadGameObject<GameObject>("EffectEventBg",
					(ret) =>
					{
						GoWrapper wrapper = new GoWrapper(GameObject.Instantiate(ret));
						holder.SetNativeObject(wrapper);
					}, false);

			self.ShowList(atlasId);
		}

		static void ShowLoseCollect(this UIMapAtlas self, int atlasId)
		{
			self.btnMid.title = "RETURN";
			self.txtTip.text = "I'm sorry you drew a penalty card\nand lost a picture fragment...";
			self.btnMid.onClick.Set(
				() =>
				{
					Scene scene = self.DomainScene();
					EventSystem.Instance.Publish(scene, new RefreshPuzzleComponent() { });

					UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIMapAtlas);
				});

			GGraph holder = self.mPanel.GetChild("effect").asGraph;
			// This path uses the loader overload that returns the asset directly, so the dissolve
			// object is placed, scaled by 100 and given the lost piece's sprite before it is
			// wrapped into the holder.
			GameObject effect = GameObject.Instantiate(DataMgr.LoadGameObject<GameObject>("PuzzleEdgeDissolve"));
			effect.transform.localPosition = new Vector3(267f, -328f, 0);
			effect.transform.localScale = Vector3.one * 100;
			effect.GetComponent<SpriteRenderer>().sprite = DataMgr.LoadGameObject<Sprite>(string.Format("piece_{0}", atlasId));
			GoWrapper wrapper = new GoWrapper(effect);
			holder.SetNativeObject(wrapper);

			self.ShowList(atlasId);
		}

		public static void RenderListItem(this UIMapAtlas self, int index, GObject obj)
		{
			// Cell data holds a piece id; a zero id leaves the cell's background visible and loads
			// nothing.
			int data = (int)obj.data;
			if (data != 0)
			{
				var bg = obj.asCom.GetChild("bg");
				bg.visible = false;
				GLoader loader = (GLoader)obj.asCom.GetChild("loader");
				DataMgr.LoadGameObject<Sprite>(string.Format("piece_{0}", data),
					(ret) => { loader.texture = new NTexture(ret); }, false);
			}
		}
	}
}
