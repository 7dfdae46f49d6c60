/*
 * View state of the collection window: its panel, a puzzle item prefab, the bottom menu and top
 * user bar components, and a list.
 */
using FairyGUI;
using UnityEngine;

namespace ET
{
    [UIView(WindowId.UICollect)]
    [ComponentOf(typeof(UIWindow))]
    public class UICollect : Entity, IAwake
    {
        public GComponent mPanel;
        public GameObject ItemPuzzlePrefab;
        public MenuBottomComponent mMenuComponent;
        public TopUserComponent mTopUserComponent;
        public GList listView;
    }
}
