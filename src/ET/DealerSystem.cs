/*
 * Registers Dealer with the entity framework's awake and update systems. Each frame the update
 * system forwards to DealerSystem.Update, which polls the mouse.
 */
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class DealerAwakeSystem : AwakeSystem<Dealer>
	{
		protected override void Awake(Dealer self)
		{
            DealerSystem.Awake(self);
        }
	}

	[FriendOf(typeof(Dealer))]
	public static  class DealerSystem
	{

		public static void Awake(this Dealer self)
		{
            
        }

        public static void Update(this Dealer self)
        {
            self.UpdateMouseDown();
        }

        private static void UpdateMouseDown(this Dealer self)
        {
            // Input.GetMouseButtonDown(0) is true only in the frame where the left button goes
            // down.
            if (Input.GetMouseButtonDown(0))
            {
                
            }

        }
    }

    /// <summary>
    /// Dealer 即为Sender(发牌者)
    /// </summary>
    [ObjectSystem]
    public class DealerUpdateSystem : UpdateSystem<Dealer>
    {
        protected override void Update(Dealer self)
        {
            DealerSystem.Update(self);
        }
    }
}
