/*
 * Builds the collection window. The awake system calls InitUI, which takes the panel from the
 * parent UIWindow and adds the bottom bar and top bar as child entities tagged UICollect. InitUI
 * then fits the list to tall screens, loads the ItemPuzzle prefab and calls ShowList.
 * RenderListItem turns each list item into a live PuzzleComponent view.
 */
using System;
using FairyGUI;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UICollectAwakeSystem : AwakeSystem<UICollect>
    {
        protected override void Awake(UICollect self)
        {
            self.InitUI();
        }
    }

    [FriendOf(typeof(UIWindow))]
    [FriendOf(typeof(UICollect))]
    public static partial class UICollectSystem
    {
        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="self"></param>
        public static void InitUI(this UICollect self)
        {
            // UICollect must be a child of a UIWindow, since the panel comes from it.
            UIWindow m_Parent = (self.Parent as UIWindow);
            self.mPanel = m_Parent.mPanel;
            self.mMenuComponent = self.AddChild<MenuBottomComponent, GComponent, WindowId>(self.mPanel.GetChild("bottom").asCom, WindowId.UICollect);
            self.mTopUserComponent = self.AddChild<TopUserComponent, GComponent, WindowId>(self.mPanel.GetChild("userInfo").asCom, WindowId.UICollect);

            self.listView = self.mPanel.GetChild("list").asCom.GetChild("list").asList;
            //处理长屏机型
            if((float)Screen.height / Screen.width > 1.78)
            {
                self.listView.height -= 80f;
                self.listView.y -= 12f;
            }
            // RenderListItem instantiates ItemPuzzlePrefab, so this callback must have run before
            // items render.
            DataMgr.LoadGameObject<GameObject>("ItemPuzzle", obj=>{
                self.ItemPuzzlePrefab = obj;
            }, false);
            self.ShowList();
        }

        //加载item
        public static void RenderListItem(this UICollect self, int index, GObject obj)
        {
            // Each item's data must be its PuzzleConfig.
            var cfg = obj.data as PuzzleConfig;
            var holder = obj.asCom.GetChild("holder").asGraph;
            // Every render makes a new prefab copy and a new PuzzleComponent, and puts the copy in
            // the holder through a GoWrapper.
            var go = UnityEngine.Object.Instantiate(self.ItemPuzzlePrefab);
            new PuzzleComponent().Init(go, cfg);
            var wrap = new GoWrapper(go);
            holder.SetNativeObject(wrap);
            obj.onClick.Clear();
            obj.onClick.Set(()=>{
                // Completion is checked at click time, and clicks on unfinished puzzles do
                // nothing. Guide id 113 is closed after the viewer opens.
                var isComplete = UserData.Instance.IsCollectFullById(cfg.id);
                if(isComplete)
                {
                    var showData = new ShowWindowData();
                    showData.data = cfg.id;
                    UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIViewImage, showData);
                    if(UserData.Instance.GetGuideId() == 113)
                    {
                        UIGuideHelper.CloseUIGuide();
                    }
                }
            });
        }
    }
}
