/*
 * View state of the hall window: its panel, the bottom menu and top user bar components, and the
 * first-pay button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIHall)]
    [ComponentOf(typeof(UIWindow))]
    public class UIHall : Entity, IAwake
    {
        public GComponent mPanel;
        public MenuBottomComponent mMenuComponent;
        public TopUserComponent mTopUserComponent;
        public GButton btnFirstPay;
    }
}
