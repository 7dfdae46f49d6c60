/*
 * Dealer entity that holds a deck reference and a queue of cards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    public class Dealer : Entity, IAwake, IUpdate
    {
        public DeckComponent deck;
        public Queue<Card> cardsQueue;
    }
}
