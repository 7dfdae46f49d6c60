/*
 * View state of the game rule window: its panel and close button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIGameRule)]
    [ComponentOf(typeof(UIWindow))]
    public class UIGameRule : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnClose;
    }
}
