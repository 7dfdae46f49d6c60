using DG.Tweening;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class HandAwakeSystem : AwakeSystem<Hand, EHandType>
    {
        /// <summary>
        /// The hand type is fixed at creation; table logic uses Main to tell the main hand from
        /// split hands.
        /// </summary>
        protected override void Awake(Hand self, EHandType handType)
        {
            HandSystem.Awake(self,handType);
        }
    }

    [ObjectSystem]
    public class HandDestroySystem : DestroySystem<Hand>
    {
        protected override void Destroy(Hand self)
        {
            HandSystem.Destroy(self);
        }
    }
}
