/*
 * Plain data for one card: scene object, sprites, value, ace flag, color, name and renderer.
 */
using UnityEngine;

namespace ET
{
    public class Card
    {
        public GameObject objCard;
        public bool isAce;
        public int value;
        public Sprite imgBg;
        public Sprite img;
        public CardColor color;
        public string name;
        public SpriteRenderer mSprite;
    }
}
