/*
 * View state of the mail window: its panel and close button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIMail)]
    [ComponentOf(typeof(UIWindow))]
    public class UIMail : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnClose;
    }
}
