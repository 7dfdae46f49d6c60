/*
 * View state of the settings window: its panel, its close button, music, sound and vibrate tabs,
 * and a version text.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UISetting)]
    [ComponentOf(typeof(UIWindow))]
    public class UISetting : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnClose;
        public GButton tabMusic;
        public GButton tabSound;
        public GButton tabVibrate;
        public GTextField txtVersion;
        
    }
}
