/*
 * View state of the map atlas window: its panel, a list, a middle button, three text fields and a
 * loader.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIMapAtlas)]
    [ComponentOf(typeof(UIWindow))]
    public class UIMapAtlas : Entity, IAwake
    {
        public GComponent mPanel;
        public GList listView;
        public GButton btnMid;
        public GTextField txtNum;
        public GTextField txtTip;
        public GTextField txtCollect;
        public GLoader mLoader;
        
    }
}
