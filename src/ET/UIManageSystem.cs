using FairyGUI;

namespace ET
{
    [ObjectSystem]
    public class UIManageAwakeSystem : AwakeSystem<UIManage>
    {
        protected override void Awake(UIManage self)
        {
            // The manager's awake and load events are forwarded unchanged to UIManageSystem.
            UIManageSystem.Awake(self);
        }
    }

    [ObjectSystem]
    public class UIManageLoadSystem : LoadSystem<UIManage>
    {
        protected override void Load(UIManage self)
        {
            // Load forwards to UIManageSystem.Load in the same way as Awake.
            UIManageSystem.Load(self);
        }
    }

}
