/*
 * Per-hand state for a player: scene objects for the hand's labels and result badges, score and
 * bet text, the cards and chip objects in play, and the bet, insurance, hitting and split flags.
 * It is created as a child of a Player and is given its hand type at awake.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 玩家手牌管理
    /// </summary>
    [ChildOf(typeof(Player))]
    public class Hand : Entity, IAwake<EHandType>, IDestroy
    {
        /// <summary>
        /// 节点
        /// </summary>
        public GameObject handRoot { get; set; }

        public GameObject handInfo { get; set; }
        public GameObject handChip { get; set; }
        public GameObject handPush { get; set; }
        public GameObject handBust { get; set; }
        public GameObject handLose { get; set; }
        public GameObject handWin { get; set; }
        public GameObject handBlackJack { get; set; }
        public GameObject handPerfect { get; set; }
        public GameObject handArrow { get; set; }

        public TextMeshPro txtScore { get; set; }
        public TextMeshPro txtBitChip { get; set; }

        /// <summary>
        /// Card data held by this hand; each Hand starts with its own empty list.
        /// </summary>
        public List<Card> Cards = new List<Card>();

        /// <summary>
        /// Chip objects shown for this hand's bet; each Hand also starts with its own empty list
        /// here.
        /// </summary>
        public List<GameObject> goChips = new List<GameObject>();

        /// <summary>
        /// 手牌类型
        /// </summary>
        public EHandType handType;

        /// <summary>
        /// 是否在拿牌
        /// </summary>
        public bool IsHitting { get; set; }

        /// <summary>
        /// 是否有分牌
        /// </summary>
        public bool IsSplitCards { get; set; }

        /// <summary>
        /// 押注金额
        /// </summary>
        public int BitChip { get; set; }

        /// <summary>
        /// 押注保险金额
        /// </summary>
        public int BitInsureChip { get; set; }

        /// <summary>
        /// Fixed gap between neighboring card positions in the hand.
        /// </summary>
        public const float CARD_SPACING_DISTANCE = 0.33f;
    }
}
