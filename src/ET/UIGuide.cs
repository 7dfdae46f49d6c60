/*
 * View state of the guide window: its panel, a GuideConfig, the guide, tip and NPC objects, the
 * tip text, a mask, the left and right hands, and a typing effect.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIGuide)]
    [ComponentOf(typeof(UIWindow))]
    public class UIGuide : Entity, IAwake, IDestroy
    {
        public GComponent mPanel;
        public GuideConfig guideConfig;
        public GComponent guide;
        public GComponent tipCom;
        public GObject npc;
        public GTextField txtTip;
        public GObject mask;
        public GObject handL;
        public GObject handR;
        public TypingEffect typingEffect;
    }
}
