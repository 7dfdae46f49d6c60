using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// One deck in the shoe: the 52 cards and, last in mCards, the yellow cut card, which is the
    /// only card whose colour is None.
    /// </summary>
    [FriendOf(typeof(CardComponent))]
    [FriendOf(typeof(DeckComponent))]
    public static class CardComponentSystem
    {
        private static readonly string[] Ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

        // The tutorial's hand: player 2, dealer 7 face up, player 3, dealer 10, then hits of 4 and 5:
        // no ace, blackjack, bust or 21 stops the guide, and a 7 face up skips the dealer's peek.
        private static readonly string[] GuideRanks = { "2", "7", "3", "10", "4", "5" };

        /// <summary>
        /// Card sprites are named by colour in lower case and rank, e.g. "heartsQ"; every card
        /// starts face down in the shoe.
        /// </summary>
        public static void InitCards(this CardComponent self)
        {
            self.CardPrefab = DataMgr.LoadGameObject<GameObject>("Card");
            Sprite imgBg = DataMgr.LoadGameObject<Sprite>("card_back");
            List<Card> cards = new List<Card>();
            foreach (CardColor cardColor in System.Enum.GetValues(typeof(CardColor)))
            {
                if (cardColor == CardColor.None)
                {
                    continue;
                }
                string color = cardColor.ToString();
                foreach (string rank in Ranks)
                {
                    CardImage cardImage = new CardImage(DataMgr.LoadGameObject<Sprite>(color.ToLower() + rank), color);
                    self.allCardImage.Add(cardImage);
                    Card card = self.NewCard(cardImage.img, imgBg);
                    card.value = cardImage.value;
                    card.isAce = cardImage.isAce;
                    card.color = cardImage.color;
                    card.name = cardImage.name;
                    cards.Add(card);
                }
            }
            // The cut card shows its yellow face on both sides.
            Sprite imgYellow = DataMgr.LoadGameObject<Sprite>("card_yellow");
            Card yellowCard = self.NewCard(imgYellow, imgYellow);
            yellowCard.name = "yellow";
            cards.Add(yellowCard);
            self.mCards = cards.ToArray();
            self.ShuffleCards();
        }

        private static Card NewCard(this CardComponent self, Sprite img, Sprite imgBg)
        {
            Card card = new Card();
            card.objCard = GameObject.Instantiate(self.CardPrefab);
            card.objCard.name = img.name;
            card.mSprite = card.objCard.GetComponent<SpriteRenderer>();
            card.img = img;
            card.imgBg = imgBg;
            card.mSprite.sprite = imgBg;
            return card;
        }

        /// <summary>
        /// Every card goes back into the shoe face down; the yellow card is queued with 10 to 15
        /// cards after it. While guiding, the shoe starts with the tutorial's hand.
        /// </summary>
        public static void ShuffleCards(this CardComponent self)
        {
            Transform boxRight = self.GetParent<DeckComponent>().boxRight;
            List<Card> cards = new List<Card>();
            Card yellowCard = null;
            foreach (Card card in self.mCards)
            {
                card.objCard.transform.SetParent(boxRight);
                card.objCard.transform.localPosition = Vector3.zero;
                card.mSprite.sprite = card.imgBg;
                if (card.color == CardColor.None)
                {
                    yellowCard = card;
                }
                else
                {
                    cards.Add(card);
                }
            }
            for (int i = cards.Count - 1; i > 0; i--)
            {
                int j = RandomGenerator.RandomNumber(0, i + 1);
                Card temp = cards[i];
                cards[i] = cards[j];
                cards[j] = temp;
            }
            if (UserData.Instance.IsGuiding)
            {
                for (int i = 0; i < GuideRanks.Length; i++)
                {
                    int j = cards.FindIndex(i, card => card.name == GuideRanks[i]);
                    Card temp = cards[i];
                    cards[i] = cards[j];
                    cards[j] = temp;
                }
            }
            cards.Insert(cards.Count - RandomGenerator.RandomNumber(10, 16), yellowCard);
            self.mCardsQueue.Clear();
            foreach (Card card in cards)
            {
                self.mCardsQueue.Enqueue(card);
            }
        }

        /// <summary>
        /// The yellow card is never dealt: it goes to DeckComponent, which marks the shoe for a
        /// shuffle after the round, and the next card is drawn instead. Null means the shoe is
        /// empty.
        /// </summary>
        public static async ETTask<Card> DrawCard(this CardComponent self)
        {
            while (self.mCardsQueue.Count > 0)
            {
                Card card = self.mCardsQueue.Dequeue();
                if (card.color != CardColor.None)
                {
                    return card;
                }
                DeckComponentSystem.CollectYellowCard(self.GetParent<DeckComponent>(), card);
            }
            await ETTask.CompletedTask;
            return null;
        }

        public static void ClearCards(this CardComponent self)
        {
            foreach (Card card in self.mCards)
            {
                GameObject.Destroy(card.objCard);
            }
            self.mCards = null;
            self.allCardImage.Clear();
            self.mCardsQueue.Clear();
        }
    }
}
