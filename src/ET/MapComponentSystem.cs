/*
 * Draws a horizontally scrolling ring of map nodes and moves it under a fixed "local" marker when
 * the player advances. Awake picks the mode from the panel name and starts InitMapNodes, which
 * lays every configured node out leftward from an offset and records the ring's total width.
 * GotoMap runs coMoveSteps only while no move is in progress. coMoveSteps sums centre-to-centre
 * distances, tweens mapRoot right while bobbing the marker, then calls TweenMoveEnd. TweenMoveEnd
 * wraps mapRoot and the nodes by the total width so the row appears endless. localMapId, IsMoving,
 * mapList and mTotalWidth are the state these calls share.
 */
using System;
using FairyGUI;
using DG.Tweening;

namespace ET
{
    public static class MapComponentSystem
    {
        public static void Awake(this MapComponent self, GComponent component)
        {
            self.mPanel = component;
            // Panels whose name contains "Big" start invisible (alpha 0), and coMoveSteps fades
            // them in for each move and back out afterwards. Other panels keep whatever eMapSize
            // the component already holds.
            if(self.mPanel.name.Contains("Big"))
            {
                self.eMapSize = EMapSize.Big;
                self.mPanel.alpha = 0f;
            }
            self.mapRoot = self.mPanel.GetChild("mapRoot").asCom;
            self.localImg = self.mPanel.GetChild("local").asImage;
            self.mMapNodeDict = DataMgr.tables.TbMapNode.DataMap;
            // This starts without being awaited, so Awake returns before any node exists; mapList
            // fills in after the 50 ms wait inside InitMapNodes.
            self.InitMapNodes().Coroutine();
        }

        static async ETTask InitMapNodes(this MapComponent self)
        {
            self.localMapId = 1;
            await TimerComponent.Instance.WaitAsync(50);
            // Example: a mapRoot 800 wide gives mOffsetX = 800 − 153×4 = 188 in the small map and
            // 800 − 153 = 647 in the big one. The marker then sits 108 plus half its own width
            // further left.
            var roomNodes = self.eMapSize == EMapSize.Small ? 4 : 1;
            self.mOffsetX = (self.mapRoot.size.x) - 153 * roomNodes;
            var imgX = self.mOffsetX - self.localImg.width / 2 - 108;
            self.localImg.SetXY(imgX, self.localImg.y); 

            var moveX = self.mOffsetX;
            var totalWidth = 0f;
            // Nodes are placed right to left in the order the table's values enumerate. moveX
            // drops by a node's width before that node is placed, so with mOffsetX 188 and widths
            // 150, 150 they land at 38 and −112.
            foreach (var cfg in self.mMapNodeDict.Values)
            {
                totalWidth -= cfg.map_width;
                GObject obj = UIPackage.CreateObjectFromURL("ui://UIMainPackage/" + cfg.map_item);
                // Only "MapItem" nodes get their bg, icon and flag loaders filled from config; any
                // other map_item prefab is added as created.
                if(cfg.map_item == "MapItem")
                {
                    GLoader bg = obj.asCom.GetChild("bg").asLoader;
                    bg.url = "ui://UIMainPackage/" + cfg.map_bg;
                    bg.SetXY(bg.x + cfg.offset_x, bg.y);

                    GLoader icon = obj.asCom.GetChild("icon").asLoader;
                    icon.url = "ui://UIMainPackage/" + cfg.map_icon;
                    if(cfg.map_icon == "icon_random")
                    {
                        icon.SetXY(icon.x, icon.y - 36);
                    }

                    GLoader flag = obj.asCom.GetChild("flag").asLoader;
                    flag.url = "ui://UIMainPackage/" + cfg.map_flag;
                }
                // During the guide, node 13 shows the puzzle icon instead, and a click on it
                // closes the guide. This runs after the MapItem branch, so it overrides that icon.
                if(UserData.Instance.IsGuiding && cfg.id == 13)
                {
                    GLoader icon = obj.asCom.GetChild("icon").asLoader;
                    icon.url = "ui://UIMainPackage/icon_puzzle";
                    icon.SetXY(icon.x, icon.y - 36);
                    obj.onClick.Set(()=>{
                        UIGuideHelper.CloseUIGuide();
                    });
                }
                moveX -= cfg.map_width;
                obj.SetPosition(moveX, 0f, 0f);
                self.mapRoot.AddChild(obj);
                self.mapList.Add(obj);
            }
            // The summed widths are negative, so the cast truncates toward zero before Abs; e.g.
            // −300.6 becomes 300. This is the period TweenMoveEnd uses for wrapping.
            self.mTotalWidth = Math.Abs((int)totalWidth);
            Log.Debug("Map mTotalWidth = " + self.mTotalWidth.ToString());

            // Applies the wrap rules once to the freshly built row.
            self.TweenMoveEnd();
        }

        public static MapNode GetMapNodeByLocal(this MapComponent self)
        {
            // Returns the config of the node the marker stands on. localMapId starts at 1 and is
            // advanced only by coMoveSteps.
            return self.mMapNodeDict[self.localMapId];
        }

        public static async ETTask GotoMap(this MapComponent self, int step)
        {
            // A request made while a move is running is only logged and dropped, not queued.
            if(!self.IsMoving)
            {
                Log.Debug("GotoMap step = " + step.ToString());
                await self.coMoveSteps(step);
            }
            else
            {
                Log.Error("GotoMap Moving");
            }
            await ETTask.CompletedTask;
        }

        static async ETTask coMoveSteps(this MapComponent self, int step)
        {
            self.IsMoving = true;
            // In big mode the panel grows from 30% height and fades in over 0.5 s, and the 600 ms
            // wait lets that finish before the row moves.
            if(self.eMapSize == EMapSize.Big)
            {
                self.mPanel.scaleY = 0.3f;
                self.mPanel.TweenFade(1f, 0.5f);
                self.mPanel.TweenScaleY(1f, 0.5f);
            }
            await TimerComponent.Instance.WaitAsync(600);
            float totalX = 0f;
            // The 0.2 s per step matches the two 0.1 s bobs per step in TweenMoveXStep.
            float time = 0.2f * step;
            var count = step;
            // Each step adds half the current node plus half the next, i.e. centre to centre;
            // widths 100 then 140 add 120. Ids wrap from 50 back to 1, and the loop does nothing
            // when step is zero or less.
            while(count > 0)
            {
                var preCfg = self.mMapNodeDict[self.localMapId];
                var preValue = preCfg.map_width;
                self.localMapId++;
                if(self.localMapId > 50)
                {
                    self.localMapId = 1;
                }
                var curCfg = self.mMapNodeDict[self.localMapId];
                var curValue = curCfg.map_width;
                totalX += (preValue + curValue) / 2f;
                count--;
            }
            // Nodes sit left of the offset, so raising mapRoot.x by totalX slides the next node
            // under the marker.
            await self.TweenMoveXStep(self.mapRoot.x + totalX, time, step);
            self.TweenMoveEnd();
            await TimerComponent.Instance.WaitAsync(500);
            if(self.eMapSize == EMapSize.Big)
            {
                self.mPanel.TweenFade(0f, 0.5f);
                self.mPanel.TweenScaleY(0.3f, 0.5f);
            }
            await TimerComponent.Instance.WaitAsync(600);
            // IsMoving is cleared only after the fade-out wait, so GotoMap rejects calls for the
            // whole sequence.
            self.IsMoving = false;
            await ETTask.CompletedTask;
        }

        static async ETTask TweenMoveXStep(this MapComponent self, float posx, float duration, int step)
        {
            self.mapRoot.TweenMoveX(posx, duration);
            var tran = self.localImg.displayObject.gameObject.transform;
            var localy = tran.localPosition.y;
            Sequence seq = DOTween.Sequence();
            // Each step appends a 0.1 s rise of 15 and a 0.1 s drop to 15 below the start; e.g.
            // step 3 gives six tweens, 0.6 s in total.
            while(step > 0)
            {
                seq.Append(tran.DOLocalMoveY(localy + 15f, 0.1f));
                seq.Append(tran.DOLocalMoveY(localy - 15f, 0.1f));
                step--;
            }
            // Waits the tween duration plus 50 ms, then restores the marker's start height and
            // sets mapRoot.x to posx, so both end exactly at their targets regardless of where the
            // tweens left them.
            await TimerComponent.Instance.WaitAsync((long)(duration * 1000f) + 50);
            tran.localPosition = new UnityEngine.Vector3(tran.localPosition.x, localy, tran.localPosition.z);
            self.mapRoot.x = posx;
            await ETTask.CompletedTask;
        }

        static void TweenMoveEnd(this MapComponent self)
        {
            var curX = self.mapRoot.x;
            var moveX = 0f;
            // Once the root has moved past one full period, it is pulled back by mTotalWidth and
            // every node is pushed forward by the same amount, so nothing moves on screen. For
            // example, with a total of 7500, a root at 7600 becomes 100 and each node gains 7500.
            if(curX > self.mTotalWidth)
            {
                self.mapRoot.SetPosition(self.mapRoot.x - self.mTotalWidth, 0f, 0f);
                moveX = self.mTotalWidth;
            }
            foreach (var map in self.mapList)
            {
                // The tests use curX, the root position before the pull-back, and the node x
                // before moveX is added, so both measure the same on-screen spot. A node placed
                // below −3000 jumps one period right, and one beyond the root's width plus 1000
                // jumps one period left.
                if(curX + map.x < -3000)
                {
                    map.SetPosition(map.x + self.mTotalWidth, 0f, 0f);
                }
                if(curX + map.x > self.mapRoot.width + 1000)
                {
                    map.SetPosition(map.x - self.mTotalWidth, 0f, 0f);
                }
                map.SetPosition(map.x + moveX, 0f, 0f);
            }
        }
    }
}
