/*
 * Deck entity with a static instance, a root object, left and right box transforms, a card
 * component and a yellow-card draw flag.
 */
using UnityEngine;

namespace ET
{
    public class DeckComponent : Entity, IAwake, IDestroy
    {
        [StaticField]
        public static DeckComponent Instance;

        /// <summary>
        /// 牌组根节点
        /// </summary>
        public GameObject deckRoot;

        /// <summary>
        /// 配牌盒子右
        /// </summary>
        public Transform boxRight;

        /// <summary>
        /// 配牌盒子左
        /// </summary>
        public Transform boxLeft;

        public CardComponent cardComp;
        public bool IsDrawYellowCard;
    }
}
