/*
 * Shows one puzzle picture and its nine pieces on a Unity object. Init finds the child renderers
 * by name, hides the completed backdrop and all pieces, keeps two materials and calls RefreshUI.
 * RefreshUI loads the picture for config.id, then uses the player's saved progress to pick the
 * material and the pieces to show. ChangeConfig swaps the config and refreshes the same objects.
 */
using UnityEngine;

namespace ET
{
	public class PuzzleComponent
	{
		public PuzzleConfig config;

		public GameObject objRoot;
		public Material cutMaterial;
		public Material fullMaterial;
		public SpriteRenderer bg;
		public SpriteRenderer bg_full;
		public SpriteRenderer full;
		public SpriteRenderer[] pieces;
	}

	public static class PuzzleComponentSystem
	{
		/// <summary>
		/// 初始化拼图
		/// </summary>
		/// <param name="self"></param>
		/// <param name="obj">展示挂点</param>
		/// <param name="cfg">拼图配置</param>
		public static void Init(this PuzzleComponent self, GameObject obj, PuzzleConfig cfg)
		{
			self.objRoot = obj;
			self.config = cfg;

			self.bg = self.objRoot.transform.Find("bg").GetComponent<SpriteRenderer>();
			self.bg_full = self.objRoot.transform.Find("bg_full").GetComponent<SpriteRenderer>();
			self.bg_full.gameObject.SetActive(false);

			self.full = self.objRoot.transform.Find("full").GetComponent<SpriteRenderer>();

			// Both materials come from the prefab. The one on "full" serves unfinished puzzles,
			// and the one on "bg" serves finished ones, which RefreshUI assigns to "full".
			self.cutMaterial = self.full.material;
			self.fullMaterial = self.bg.material;

			// Children "piece1" to "piece9" must exist, and pieces[0] holds "piece1".
			self.pieces = new SpriteRenderer[9];
			for(var i = 0; i < 9; i++)
			{
				self.pieces[i] = self.objRoot.transform.Find("piece" + (i+1)).GetComponent<SpriteRenderer>();
				self.pieces[i].gameObject.SetActive(false);
			}
			self.RefreshUI();
		}

		public static void ChangeConfig(this PuzzleComponent self, PuzzleConfig cfg)
		{
			self.config = cfg;
			self.RefreshUI();
		}

		//刷新UI
		public static void RefreshUI(this PuzzleComponent self)
		{
			var atlasId = self.config.id;

			//加载大图
			var full = DataMgr.LoadGameObject<Sprite>(string.Format("full_{0}", atlasId));
			self.full.sprite = full;

			//刷新底图
			var isComplete = UserData.Instance.IsCollectFullById(atlasId);
			self.bg_full.gameObject.SetActive(isComplete);
			// A finished puzzle shows bg_full, uses fullMaterial and hides every piece below.
			if(isComplete)
			{
				self.full.material = self.fullMaterial;
			}
			else
			{
				self.full.material = self.cutMaterial;
			}
			//重新加载碎片item
			var atlasInfo = UserData.Instance.GetAtlasInfoById(atlasId);
			// With no saved atlas info every piece is hidden. Otherwise a piece shows only if its
			// id is in collectAtlas and the puzzle is not complete.
			for(var i = 0; i < 9; i++)
			{
				// Piece ids follow the puzzle id: puzzle 100 owns pieces 101 to 109, and piece 101
				// goes into pieces[0].
				var id = atlasId+1+i;
				//更新已解锁的碎片
				if(atlasInfo != null)
				{
					var isCollected = atlasInfo.collectAtlas.Contains(id);
					if(isCollected && !isComplete)
					{
						self.LoadPieceItem(id, self.pieces[i]);
					}
					else
					{
						self.pieces[i].gameObject.SetActive(false);
					}
				}
				else
				{
					self.pieces[i].gameObject.SetActive(false);
				}
			}
		}

		//加载碎片物体
		public static void LoadPieceItem(this PuzzleComponent self, int atlasId, SpriteRenderer piece)
		{
			// Activates the renderer and loads the sprite named after the piece id, e.g.
			// "piece_101".
			piece.gameObject.SetActive(true);
			var item = DataMgr.LoadGameObject<Sprite>(string.Format("piece_{0}", atlasId));
			piece.sprite = item;
		}
	}
}
