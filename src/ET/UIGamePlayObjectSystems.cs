using FairyGUI;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// Sends the gameplay window's awake and destroy on to its own InitUI and Destroy.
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
