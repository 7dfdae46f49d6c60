/*
 * View state of the reward window: its panel, collect button and two reward components.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIReward)]
    [ComponentOf(typeof(UIWindow))]
    public class UIReward : Entity, IAwake
    {
        public GComponent mPanel;
        public GButton btnCollect;
        public GComponent reward_1;
        public GComponent reward_2;
    }
}
