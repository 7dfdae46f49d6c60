using FairyGUI;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// The class is named for UIGamePlay; it only sends the window's awake and destroy on to that
    /// type's own InitUI and Destroy.
    /// </summary>
    [ObjectSystem]
    public class UIGamePlayAwakeSystem : AwakeSystem<UIGamePlay>
    {
        protected override void Awake(UIGamePlay self)
        {
            self.InitUI();
        }
    }

    [ObjectSystem]
    public class UIGamePlayDestroySystem : DestroySystem<UIGamePlay>
    {
        protected override void Destroy(UIGamePlay self)
        {
            self.Destroy();
        }
    }
}
