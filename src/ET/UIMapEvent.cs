/*
 * View state of the map event window: its panel and opening transition.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIMapEvent)]
    [ComponentOf(typeof(UIWindow))]
    public class UIMapEvent : Entity, IAwake
    {
        public GComponent mPanel;
        public Transition openTrans;
    }
}
