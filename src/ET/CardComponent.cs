/*
 * Card storage attached to a deck: a card prefab, an array of cards, card images and a queue of
 * cards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    [ComponentOf(typeof(DeckComponent))]
    public class CardComponent : Entity, IAwake
    {
        public GameObject CardPrefab;

        public Card[] mCards;

        public List<CardImage> allCardImage = new List<CardImage>();

        public Queue<Card> mCardsQueue = new Queue<Card>();
    }
}
