/*
 * Manages a seat's hands: each player owns a main hand, created in Awake, and at most one split
 * hand. GetCurrentHand picks the split hand while it is still hitting and the main hand otherwise,
 * so after a split the split hand is played first. When the split hand stands, play returns to the
 * main hand. Most actions go through GetCurrentHand, while surrender, settlement and the all-hands
 * bust check cover both hands. ClearSplit removes the split hand and moves the main hand back to
 * the centre.
 */
using System;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// Lets the entity system pass a Player's awake arguments, the root transform and the identity,
    /// on to PlayerSystem.Awake.
    /// </summary>
    [ObjectSystem]
    public class PlayerAwakeSystem : AwakeSystem<Player,Transform,EPlayerIdentity>
    {
        protected override void Awake(Player self, Transform transform,EPlayerIdentity identity)
        {
            self.Awake(transform,identity);
        }
    }
    public static class PlayerSystem
    {
        /// <summary>
        /// An existing playerRoot is kept. Only when none is set does the given transform's object
        /// become the root under which the hands are built.
        /// </summary>
        public static void Awake(this Player self,Transform transform,EPlayerIdentity identity)
        {
            self.PlayerIdentity = identity;
            if (self.playerRoot == null)
            {
                self.playerRoot = transform.gameObject;
            }
            self.handComp = self.AddChild<Hand,EHandType>(EHandType.Main);
        }

        public static bool IsSplit(this Player self)
        {
            return self.splitComp != null;
        }
        
        public static Hand GetCurrentHand(this Player self)
        {
            // The split hand starts out hitting because of Hand.Awake, so it stays current until
            // it stands.
            if (self.splitComp != null && self.splitComp.IsHitting)
            {
                return self.splitComp;
            }

            return self.handComp;
        }

        public static void BuyInsureChipByCurrHand(this Player self,int num)
        {
            var currHand = self.GetCurrentHand();
            currHand.BuyInsureChipAdd(num);
        }

        /// <summary>
        /// Sums both hands' main bets; insurance is not counted.
        /// </summary>
        public static int GetBetChipAll(this Player self)
        {
            var num = 0;
            if (self.splitComp != null)
            {
                num += self.splitComp.BitChip;
            }
            num += self.handComp.BitChip;
            return num;
        }
        
        /// <summary>
        /// The current hand is looked up for each chip, but nothing in the loop changes it, so all
        /// chips land on one hand.
        /// </summary>
        public static void BitChipAddByCurrHand(this Player self,int[] chips)
        {
            foreach (var chip in chips)
            {
                var currHand = self.GetCurrentHand();
                currHand.BitChipAdd(chip);
            }
        }

        public static int GetBetChipByCurrHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            return currHand.BitChip;
        }
        
        public static int TotalValueByCurrentHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            return currHand.TotalValue();
        }

        public static bool IsAceFirstCardByCurrentHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            return currHand.IsAceByFirstCard();
        }
        
        public static bool IsDoubleCurrentHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            return currHand.IsDouble();
        }
        public static bool IsSplitCurrentHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            // Only the main hand may split, and only while no split hand exists: one split per player.
            return currHand.IsSplit() && currHand.handType==EHandType.Main && !self.IsSplit();
        }
        public static bool IsBushByCurrentHand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            return currHand.TotalValue() > 21;
        }

        /// <summary>
        /// bush2 starts true, so without a split the result depends on the main hand alone. With a
        /// split, both hands must exceed 21.
        /// </summary>
        public static bool IsBushAllHand(this Player self)
        {
            bool bush1 = self.handComp.TotalValue() > 21;
            bool bush2 = true;
            // 分牌，两手牌
            if (self.splitComp != null)
            {
                bush2 = self.splitComp.TotalValue() > 21;
            }

            return bush1 && bush2;
        }

        // ----------------------------------------玩家操作------------------------------------------

        public static async ETTask Surrender(this Player self)
        {
            if (self.splitComp != null)
            {
                await self.splitComp.Surrender();
            }

            await self.handComp.Surrender();
            await ETTask.CompletedTask;
        }
        
        
        public static async ETTask Settlement(this Player self,int masterTotalValue)
        {
            // The split hand settles first, and each settlement is awaited, so the two hands'
            // animations and payouts run one after the other.
            if (self.splitComp != null)
            {
                await self.splitComp.SettlementBitChip(masterTotalValue);
            }
            await self.handComp.SettlementBitChip(masterTotalValue);
            await ETTask.CompletedTask;
        }

        public static Hand AddCard(this Player self, Card card)
        {
            var currHand = self.GetCurrentHand();
            currHand.AddCard(card);
            
            // The dealer re-decides hitting after every card. A player's hand is set back to
            // hitting, which keeps it current.
            if (self.PlayerIdentity==EPlayerIdentity.Makers)
            {
                currHand.AIUpdateIsHitting();
            }
            else if (self.PlayerIdentity == EPlayerIdentity.Player)
            {
                currHand.IsHitting = true;
            }
            return currHand;
        }
        
        public static async ETTask Split(this Player self,int[] chips)
        {
            // A second split is ignored.
            if (self.splitComp == null)
            {
                await self.coSplit(chips);
            }
            await ETTask.CompletedTask;
        }
        
        /// <summary>
        /// The main hand slides right and the new split hand slides left. The main hand's second
        /// card moves to the split hand, with the given chips as its bet. After one second each
        /// hand draws a card, split hand first and one second apart; a final second passes before
        /// the split hand's score is shown.
        /// </summary>
        private static async ETTask coSplit(this Player self,int[] chips)
        {
            self.handComp.HideTotalValue();
            self.handComp.SplitTween(1.8f);

            self.splitComp = self.AddChild<Hand,EHandType>(EHandType.Split);  
            self.splitComp.SplitTween(-1.8f);
            var card = self.handComp.GetSplitCard();
            self.splitComp.AddCard(card);
            foreach (var chip in chips)
            {   // 给分牌加上筹码
                self.splitComp.BitChipAdd(chip);
            }
             
            await TimerComponent.Instance.WaitAsync(1000);

            var card1 = await DeckComponentSystem.DrawCard(DeckComponent.Instance);
            self.splitComp.AddCard(card1);
            
            await TimerComponent.Instance.WaitAsync(1000);
            var card2 = await DeckComponentSystem.DrawCard(DeckComponent.Instance);
            // Hand.AddCard is called directly, so the main hand's IsHitting is left unchanged.
            self.handComp.AddCard(card2); 
            
            await TimerComponent.Instance.WaitAsync(1000);
            self.splitComp.ShowTotalValue();
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// Standing ends hitting on the current hand, so once the split hand stands, GetCurrentHand
        /// moves on to the main hand.
        /// </summary>
        public static Hand Stand(this Player self)
        {
            var currHand = self.GetCurrentHand();
            currHand.IsHitting = false;
            currHand.ShowTotalValue();
            return currHand;
        }

        public static void HideTotalValue(this Player self)
        {
            var currHand = self.GetCurrentHand();
            currHand.HideTotalValue();
        }
        
        
        public static void ShowTotalValue(this Player self)
        {
            var currHand = self.GetCurrentHand();
            currHand.ShowTotalValue();
        }

        public static void LeaveTable(this Player self)
        {
            self.ClearHand();
        }

        public static void ClearHand(this Player self)
        {
            self.ClearSplit();
            self.handComp.Clear();
        }

        /// <summary>
        /// Acts only after a split; ClearHand clears the main hand separately, after this runs.
        /// </summary>
        private static void ClearSplit(this Player self)
        {
            if (self.splitComp!= null)
            {
                // 复原位置
                self.RemoveChild(self.splitComp.Id);
                self.splitComp = null;
                self.handComp.SplitTween(0);
            }
        }
    }
}
