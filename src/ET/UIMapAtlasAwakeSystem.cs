/*
 * Awake system that builds a UIMapAtlas through UIMapAtlasSystem.InitUI.
 */
using FairyGUI;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UIMapAtlasAwakeSystem : AwakeSystem<UIMapAtlas>
    {
        protected override void Awake(UIMapAtlas self)
        {
            UIMapAtlasSystem.InitUI(self);
        }
    }
}
