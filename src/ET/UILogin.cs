/*
 * View state of the login window: its panel and login button.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UILogin)]
    [ComponentOf(typeof(UIWindow))]
    public class UILogin : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnLogin;
    }
}
