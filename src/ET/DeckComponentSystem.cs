/*
 * Manages the shoe. On awake it registers a static instance and loads the deck prefab; inside the
 * load callback it finds the two box transforms and adds the CardComponent that holds the cards.
 * Drawing, shuffling and clearing are forwarded to CardComponentSystem, and each draw plays a deal
 * sound. CollectYellowCard sets IsDrawYellowCard, and ReShuffleCards reads it, shuffles once and
 * clears it; InitDeck also clears it. Collected cards are parented under box_left and moved there
 * with DOTween sequences.
 */
using DG.Tweening;
using UnityEngine;

namespace ET
{

    [ObjectSystem]
    public class DeckComponentAwakeSystem : AwakeSystem<DeckComponent>
    {
        protected override void Awake(DeckComponent self)
        {
            DeckComponentSystem.Awake(self);
        }
    }

    [ObjectSystem]
    public class DeckComponentDestroySystem : DestroySystem<DeckComponent>
    {
        protected override void Destroy(DeckComponent self)
        {
            DeckComponentSystem.Destroy(self);
        }
    }

    [FriendOf(typeof(DeckComponent))]
    public static  class DeckComponentSystem
    {
        public static void Awake(this DeckComponent self)
        {
            // cardComp is assigned only in the load callback, so InitDeck, DrawCard, ClearDeck and
            // shuffling all need that callback to have run.
            DeckComponent.Instance = self;
            DataMgr.LoadGameObject<GameObject>("DeckRoot", (deckRoot) =>
            {
                GameObject deckGo = GameObject.Instantiate(deckRoot);
                deckGo.transform.localPosition = Vector3.zero;
                self.deckRoot = deckGo;
                self.boxRight = deckGo.transform.Find("box_right");
                self.boxLeft = deckGo.transform.Find("box_left");
                self.cardComp = self.AddComponent<CardComponent>();
            });
        }
        public static void Destroy(this DeckComponent self)
        {
            GameObject.Destroy(self.deckRoot);
        }

        public static void InitDeck(this DeckComponent self)
        {
            CardComponentSystem.InitCards(self.cardComp);
            self.IsDrawYellowCard = false;
        }

        /// <summary>
        /// 洗牌
        /// </summary>
        /// <param name="self"></param>
        public static async ETTask ReShuffleCards(this DeckComponent self)
        {
            // The flag is cleared before the 1 s wait and the shuffle, so one yellow card causes
            // only one shuffle.
            if (self.IsDrawYellowCard)
            {
                self.IsDrawYellowCard = false;
                await TimerComponent.Instance.WaitAsync(1000);
                CardComponentSystem.ShuffleCards(self.cardComp);
            }
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// 清除牌局
        /// </summary>
        /// <param name="self"></param>
        public static async ETTask ClearDeck(this DeckComponent self)
        {
            CardComponentSystem.ClearCards(self.cardComp);
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// 改抽牌了
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static async ETTask<Card> DrawCard(this DeckComponent self)
        {
            //发牌音效
            SoundManageSystem.PlayClip(SoundManage.Instance, "deal_card", 1);
            return await CardComponentSystem.DrawCard(self.cardComp);
        }

        /// <summary>
        /// 箱子抽到的正常牌回收
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static void CollectCardBoxLeft(this DeckComponent self, Card card)
        {
            card.objCard.transform.SetParent(self.boxLeft);
            // Each collected card is offset in z by -0.0001 times the box's child count. For
            // example, the fifth child sits at z = -0.0005, which gives every card in the stack
            // its own depth.
            float localZ = -0.0001f * self.boxLeft.childCount;
            Vector3 colletPos = new Vector3(0.11f, -0.11f, localZ);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(card.objCard.transform.DOLocalMove(colletPos, 0.8f));
           // Once the 0.8 s move finishes, the card's sprite is switched to its imgBg sprite.
           sequence.AppendCallback(()=> {
               card.mSprite.sprite = card.imgBg;
            });

        }

        /// <summary>
        /// 箱子抽到的黄牌回收
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static void CollectYellowCard(this DeckComponent self, Card card)
        {
            self.IsDrawYellowCard = true;
            card.objCard.transform.SetParent(self.boxLeft);
            // The yellow card moves to a fixed spot under box_left, away from the normal stack,
            // with its rotation reset. Both tweens are joined, so they run together over 0.8 s.
            Vector3 colletPos = new Vector3(0.11f, -1.91f, -1);
            //无需回收牌对象,设置其位置，整局游戏不发出来
            Sequence sequence = DOTween.Sequence();
            sequence.Join(card.objCard.transform.DOLocalMove(colletPos, 0.8f));
            sequence.Join(card.objCard.transform.DOLocalRotate(new Vector3(0, 0, 0),0.8f));
        }
    }
}
