/*
 * Seat entity for one participant, awakened with a transform and an identity that defaults to
 * Player. It holds a root object, a main hand and a second hand for splits.
 */
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 玩家管理座位
    /// </summary>
    public class Player : Entity, IAwake<Transform, EPlayerIdentity>
    {
        /// <summary>
        /// 玩家根节点
        /// </summary>
        public GameObject playerRoot { get; set; }
        /// <summary>
        /// 玩家身份标识
        /// </summary>
        public EPlayerIdentity PlayerIdentity = EPlayerIdentity.Player;
        
        public Hand handComp { get; set; }
        public Hand splitComp { get; set; }
    }
}
