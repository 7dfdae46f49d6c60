/*
 * View state of the first-pay window: its panel and close button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIFirstPay)]
    [ComponentOf(typeof(UIWindow))]
    public class UIFirstPay : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnClose;
    }
}
