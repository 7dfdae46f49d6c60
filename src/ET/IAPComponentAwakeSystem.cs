/*
 * Forwards the awake event of the IAP component to its own Awake method.
 */
using Google.Play.Common;
using Google.Play.Review;

namespace ET
{
   //离线商品
   [ObjectSystem]
   public class IAPComponentAwakeSystem : AwakeSystem<IAPComponent>
   {
      protected override void Awake(IAPComponent self)
      {
         self.Awake();
      }
   }
}
