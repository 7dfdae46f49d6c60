/*
 * View state of the image viewer window: its panel and its yes and no buttons.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIViewImage)]
    [ComponentOf(typeof(UIWindow))]
    public class UIViewImage : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnYes;
        public GButton btnNo;
    }
}
