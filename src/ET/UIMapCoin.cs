/*
 * View state of the map coin window: its panel, collect button and amount text.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIMapCoin)]
    [ComponentOf(typeof(UIWindow))]
    public class UIMapCoin : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnCollect;
        public GTextField txtNum;
    }
}
