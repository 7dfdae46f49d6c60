using UnityEngine;

namespace ET
{
    /// <summary>
    /// 牌桌管理
    /// </summary>
    public class CardTable : Entity, IAwake, IUpdate, IDestroy
    {
        [StaticField]
        public static CardTable Instance;

        /// <summary>
        /// 牌桌节点
        /// </summary>
        public Transform tableRoot;

        /// <summary>
        /// 筹码层级节点
        /// </summary>
        public Transform chipRoot;

        /// <summary>
        /// 庄家座位
        /// </summary>
        public GameObject masterSeat;

        /// <summary>
        /// 玩家座位
        /// </summary>
        public GameObject playerSeat;

        /// <summary>
        /// 庄家
        /// </summary>
        public Player mMaster;

        /// <summary>
        /// 玩家
        /// </summary>
        public Player mPlayer;

        /// <summary>
        /// 标记是否结算完毕
        /// </summary>
        public bool IsEndSettlement;
    }
}
