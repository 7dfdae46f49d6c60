/*
 * Sends MapComponent creation with a panel argument to MapComponentSystem.Awake, passing the
 * component and panel unchanged.
 */
using FairyGUI;

namespace ET
{
    [ObjectSystem]
    public class MapComponentAwakeSystem : AwakeSystem<MapComponent, GComponent>
    {
        protected override void Awake(MapComponent self, GComponent component)
        {
            MapComponentSystem.Awake(self, component);
        }
    }
}
