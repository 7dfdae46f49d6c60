/*
 * View state of the shop window: its panel, the bottom menu and top user bar components, the coin
 * and dice lists, and a tab button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIShop)]
    [ComponentOf(typeof(UIWindow))]
    public class UIShop : Entity, IAwake
    {
        public GComponent mPanel;
        public MenuBottomComponent mMenuComponent;
        public TopUserComponent mTopUserComponent;
        public GList coinList;
        public GList diceList;
        public GButton btnTab;
    }
}
