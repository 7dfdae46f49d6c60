/*
 * Runs a single-player blackjack table with the player at seat 0 and the dealer at seat 1. It
 * loads the table prefab and creates both players. It then chains async steps: betting, dealing,
 * the insurance check, the player's actions, the dealer's drawing and settlement. Control goes out
 * to the UI as events published to the domain scene, and the UI calls back into the public methods
 * to continue. The deck is reached through DeckComponent.Instance. ClearChips sets IsEndSettlement
 * at the end of a round, and that flag makes the next bet call ReShuffleCards first.
 */
using System;
using ET.UIEvent;
using UnityEngine;


namespace ET
{
    [FriendOf(typeof(Player))]
    [FriendOf(typeof(Hand))]
    [FriendOf(typeof(CardTable))]
    [FriendOf(typeof(DeckComponent))]
    [FriendOf(typeof(CardComponent))]
    [FriendOf(typeof(Card))]
    [FriendOf(typeof(SceneHelper))]
    public static class CardTableSystem
    {
        public static void Awake(this CardTable self)
        {
            // The instance is registered before the prefab finishes loading, but tableRoot,
            // chipRoot, the seats and both players are set only inside the load callback. Anything
            // that uses them has to wait for that callback.
            CardTable.Instance = self;
            DataMgr.LoadGameObject<GameObject>("TableRoot", (tableRoot) =>
            {
                GameObject tableGo = GameObject.Instantiate(tableRoot);
                tableGo.transform.localPosition = Vector3.zero;
                self.tableRoot = tableGo.transform;
                self.chipRoot = tableGo.transform.Find("chipRoot");
                // Seats are created before players because InitPlaysers passes the seat transforms
                // to the new Player children.
                self.InitSeat();
                self.InitPlaysers();
            });
        }

        /// <summary>
        /// 初始化玩家
        /// </summary>
        /// <param name="self"></param>
        private static void InitPlaysers(this CardTable self)
        {
            // The dealer sits on the master seat with identity Makers and is reached as seat index
            // 1. The player sits on the player seat and is seat index 0, matching
            // GetPlayerBySeatIndex.
            self.mMaster=self.AddChild<Player, Transform, EPlayerIdentity>(self.masterSeat.transform, EPlayerIdentity.Makers);
            self.mPlayer = self.AddChild<Player, Transform, EPlayerIdentity>(self.playerSeat.transform, EPlayerIdentity.Player);
        }

        /// <summary>
        /// 初始化座位
        /// </summary>
        /// <param name="self"></param>
        private static void InitSeat(this CardTable self)
        {
            // Each seat is created only if it is not already set, and is parented under the table.
            // The dealer seat sits 2.58 units above the table origin and the player seat 2 units
            // below it.
            if (self.masterSeat == null)
            {
                self.masterSeat = new GameObject("MasterSeat");
                self.masterSeat.transform.parent = self.tableRoot.transform; 
                self.masterSeat.transform.localPosition = new Vector3(0, 2.58f, 0); 
            }
            if (self.playerSeat == null)
            {
                self.playerSeat = new GameObject("PlayerSeat");
                self.playerSeat.transform.parent = self.tableRoot.transform;
                self.playerSeat.transform.localPosition = new Vector3(0, -2f, 0);
            }
        }

        public static void Update(this CardTable self)
        {
        }

        public static void Destroy(this CardTable self)
        {
            // The seats are parented under this root and chipRoot is found beneath it, so
            // destroying the root removes them as well.
            GameObject.Destroy(self.tableRoot.gameObject);

        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="self"></param>
        public static async ETTask ExitGame(this CardTable self)
        {
            // Only the seat-0 player leaves the table, then the deck's cards are cleared.
            PlayerSystem.LeaveTable(GetPlayerBySeatIndex(self, 0));
            await DeckComponentSystem.ClearDeck(DeckComponent.Instance);
        }

        /// <summary>
        /// 开始下一局
        /// </summary>
        private static async ETTask coNextRound(this CardTable self)
        {
            //筹码位置开始下一次结算
            await self.coBitChip();
            // coBitChip waits 2 s and shows the bet panel before these clears run. The previous
            // round's cards therefore stay on the table until the bet panel is already up.
            PlayerSystem.ClearHand(self.GetPlayerBySeatIndex(1));
            PlayerSystem.ClearHand(self.GetPlayerBySeatIndex(0));
        }

        public static void StartGame(this CardTable self)
        {
            // The betting step is started as a fire-and-forget coroutine, so StartGame returns
            // before the bet panel appears. The game then waits for the UI to call PlayerBetChip.
            DeckComponentSystem.InitDeck(DeckComponent.Instance);
            self.coBitChip().Coroutine();
        }

        /// <summary>
        /// 下注阶段
        /// </summary>
        /// <returns></returns>
        private static async ETTask coBitChip(this CardTable self)
        {
            // There is a 2000 ms pause before the bet panel is requested. Both StartGame and
            // coNextRound go through this step.
            await TimerComponent.Instance.WaitAsync(2000);
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowBetPanel());
        }

        /// <summary>
        /// 玩家下注
        /// </summary>
        /// <param name="chips"></param>
        public static async ETTask PlayerBetChip(this CardTable self, int[] chips)
        {
            // Both hands are cleared here as well, so the first round, which never passes through
            // coNextRound, also starts empty.
            PlayerSystem.ClearHand(self.GetPlayerBySeatIndex(1));
            Player player = self.GetPlayerBySeatIndex(0);
            PlayerSystem.ClearHand(player);
            PlayerSystem.BitChipAddByCurrHand(player, chips);
            // A reshuffle is attempted only after a finished round, and ReShuffleCards shuffles
            // only if the deck's IsDrawYellowCard flag is set.
            if (self.IsEndSettlement)
            {
                await DeckComponentSystem.ReShuffleCards(DeckComponent.Instance);
            }
            // The flag is cleared before dealing, and ClearChips sets it again once the round is
            // settled.
            self.IsEndSettlement = false;
            await self.coDealPlayer();
        }

        /// <summary>
        /// 玩家分牌下注
        /// </summary>
        /// <param name="chips"></param>
        public static async ETTask PlayerBetChipSplit(this CardTable self, int[] chips)
        {
            Player player = self.GetPlayerBySeatIndex(0);
            // After the split, the buttons are republished with the double and split flags and the
            // total of whichever hand is now current.
            await PlayerSystem.Split(player,chips);
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
            {
                IsShow = true,
                IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                HandTotalValue = PlayerSystem.TotalValueByCurrentHand(player),
            });
        }

        /// <summary>
        /// 获取玩家当前手牌的下注金额
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int GetPlayerBetChipByCurrHand(this CardTable self)
        {
            return PlayerSystem.GetBetChipByCurrHand(self.GetPlayerBySeatIndex(0));
        }

        /// <summary>
        /// 发牌给玩家
        /// </summary>
        /// <returns></returns>
        private static async ETTask coDealPlayer(this CardTable self)
        {
            // mCardIndex counts cards actually added, and seat = index % 2 deals player, dealer,
            // player, dealer (0, 1, 0, 1). A null draw does not advance the index, so the same
            // seat is tried again after the 500 ms pause.
            int mCardIndex = 0;
            await TimerComponent.Instance.WaitAsync(1000);
            Player player;
            while (mCardIndex < 4)
            {
                player = self.GetPlayerBySeatIndex(mCardIndex % 2);
                Card card = await DeckComponentSystem.DrawCard(DeckComponent.Instance);
                if (card != null)
                {
                    PlayerSystem.AddCard(player, card);
                    mCardIndex++;
                }
                await TimerComponent.Instance.WaitAsync(500);
            }
            await TimerComponent.Instance.WaitAsync(1000);
            // Only the player's total is shown at this point.
            player = self.GetPlayerBySeatIndex(0);
            PlayerSystem.ShowTotalValue(player);
            await self.coShowHideBuyInsured();
        }

        /// <summary>
        /// 显示群是否买保险ui
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        private static async ETTask coShowHideBuyInsured(this CardTable self )
        {
            Player player = self.GetPlayerBySeatIndex(0);
            //庄家动是A的时候出现
            Player master = self.GetPlayerBySeatIndex(1);
            // Insurance is offered only when the dealer's first card is an ace. In that case the
            // flow stops here until the UI calls coPlayerBuyInsurance, which runs the blackjack
            // check. Otherwise the check runs at once.
            if (PlayerSystem.IsAceFirstCardByCurrentHand(master))
            {
                //是否买保险
                int chipNumMax = (int)Math.Floor(PlayerSystem.GetBetChipByCurrHand(player) * 0.5f);
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideBuyInsured()
                {
                    IsShow = true,
                    BuyInsuredChipNum = chipNumMax,
                });
            }
            else
            {
                //判断庄家是否blackJack,是否抽牌
                await self.coCheckMasterIsBlackJack();
            }
        }

        /// <summary>
        /// 检查庄家是否有blackJack
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        private static async ETTask coCheckMasterIsBlackJack(this CardTable self)
        {
            Player master = self.GetPlayerBySeatIndex(1);
            Hand hand = PlayerSystem.GetCurrentHand(master);
            // The check tween finishes before the hand is tested. On a dealer blackjack the
            // player's hand is stood through coPlayerStand, which leads to settlement; otherwise
            // the action buttons are shown.
            await HandSystem.coCheckBlackJackTween(hand);
            if (HandSystem.IsBlackJack(hand))
            {
                //结算
                await self.coPlayerStand();
            }
            else
            {
                //显示玩家按钮
                Player player = self.GetPlayerBySeatIndex(0);
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                {
                    IsShow = true,
                    IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                    IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                    HandTotalValue = PlayerSystem.TotalValueByCurrentHand(player),
                });
            }
        }

        /// <summary>
        /// 玩家买insurance
        /// </summary>
        public static async ETTask coPlayerBuyInsurance(this CardTable self, bool isBuy, int chipNum=0)
        {
            Player player = self.GetPlayerBySeatIndex(0);
            if (isBuy)
            {
                // chipNum, which defaults to 0, is used only when isBuy is true. The dealer
                // blackjack check runs either way.
                PlayerSystem.BuyInsureChipByCurrHand(player, chipNum);
            }

            await self.coCheckMasterIsBlackJack();
        }

        /// <summary>
        /// 玩家双倍下注
        /// </summary>
        /// <returns></returns>
        public static async ETTask coPlayerDouble(this CardTable self)
        {
            Player player = self.GetPlayerBySeatIndex(0);
            PlayerSystem.HideTotalValue(player);
            // The drawn card goes straight into the current hand through HandSystem.AddCard.
            Card card = await DeckComponentSystem.DrawCard(DeckComponent.Instance);

            Hand hand = PlayerSystem.GetCurrentHand(player);
            HandSystem.AddCard(hand, card);
            // The hand's own chips are passed back to BitChipAddByCurrHand, so the added stake
            // matches what the hand already holds.
            int[] chips = HandSystem.GetChips(hand);
            PlayerSystem.BitChipAddByCurrHand(player, chips);

            await TimerComponent.Instance.WaitAsync(1000);
            PlayerSystem.ShowTotalValue(player);


            // A bust only plays its tween here. The branch below still runs, and
            // coHitAndStandMaster skips dealer draws when every player hand has bust.
            if (PlayerSystem.IsBushByCurrentHand(player))
            {
                await HandSystem.coTweenBust(hand);
            }

            // A double ends hitting on this hand. Only the Main hand hands over to the dealer; a
            // split hand re-enables the buttons for the next hand.
            hand.IsHitting = false;
            if (hand.handType == EHandType.Main)
            {
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                {
                    IsShow = false,
                });

                // This call is awaited, whereas the hit and stand paths start the dealer's turn as
                // a fire-and-forget coroutine.
                await self.coHitAndStandMaster();
            }
            else
            {
                HandSystem.ShowTotalValue(hand);
                PlayerSystem.ShowTotalValue(player);
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                {
                    IsShow = true,
                    IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                    IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                    HandTotalValue = PlayerSystem.TotalValueByCurrentHand(player),
                });
            }
        }

        /// <summary>
        /// 玩家放弃
        /// </summary>
        /// <returns></returns>
        public static async ETTask coPlayerSurrender(this CardTable self)
        {
            // After the surrender is resolved, the round closes the same way as after settlement,
            // with no dealer play: next round first, then the chips are cleared.
            await PlayerSystem.Surrender(self.GetPlayerBySeatIndex(0));
            await self.coNextRound();
            await self.ClearChips();
        }

        /// <summary>
        /// 玩家申请要牌
        /// </summary>
        /// <returns></returns>
        public static async ETTask coPlayerHitCard(this CardTable self)
        {
            Player player = self.GetPlayerBySeatIndex(0);
            PlayerSystem.HideTotalValue(player);
            Card card = await DeckComponentSystem.DrawCard(DeckComponent.Instance);
            // PlayerSystem.AddCard returns the hand that took the card. That hand is used for the
            // bust tween and the handType check.
            Hand hand=PlayerSystem.AddCard(player, card);
            await TimerComponent.Instance.WaitAsync(1000);
            PlayerSystem.ShowTotalValue(player);
            if (PlayerSystem.IsBushByCurrentHand(player))
            {
                //爆牌
                await HandSystem.coTweenBust(hand);
                // A busted main hand hides the buttons and lets the dealer play out. A busted
                // split hand is marked as no longer hitting, and the buttons return for the next
                // current hand.
                if (hand.handType == EHandType.Main)
                {
                    EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                    {
                        IsShow = false,
                    });

                    self.coHitAndStandMaster().Coroutine();
                }
                else
                {
                    hand.IsHitting = false;
                    HandSystem.ShowTotalValue(hand);
                    PlayerSystem.ShowTotalValue(player);
                    EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                    {
                        IsShow = true,
                        IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                        IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                        HandTotalValue= PlayerSystem.TotalValueByCurrentHand(player),
                    });
                }
            }
            else
            {
                // If the hand is not bust, the buttons are republished with the updated total so
                // the player can act again.
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                {
                    IsShow = true,
                    IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                    IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                    HandTotalValue = PlayerSystem.TotalValueByCurrentHand(player),
                });
            }
        }

        /// <summary>
        /// 玩家停牌
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static async ETTask coPlayerStand(this CardTable self )
        {
            Player player=self.GetPlayerBySeatIndex(0);
            // Stand returns the hand that was just stood. Its handType decides whether the dealer
            // plays now or the next split hand continues.
            Hand hand = PlayerSystem.Stand(player);
            if(hand.handType== EHandType.Main)
            {
                //blackJack判断
                if (HandSystem.IsBlackJack(hand))
                {
                    Player master = self.GetPlayerBySeatIndex(1);
                    // With an ace up, the dealer plays out and settlement receives false, so the
                    // dealer's real total is used.
                    if (PlayerSystem.IsAceFirstCardByCurrentHand(master)) //庄家 黑杰克怎么玩,AJ被买了保险
                    {
                        self.coHitAndStandMaster().Coroutine();
                    }
                    else
                    {
                        HandSystem.ShowAllCard(PlayerSystem.GetCurrentHand(master));
                        // Passing true makes the dealer total 0 in settlement, so the player's
                        // blackjack wins; a dealer blackjack (ten up) settles on its 21, a push.
                        await self.coSettlement(!HandSystem.IsBlackJack(PlayerSystem.GetCurrentHand(master)));
                    }
                }
                else
                {
                    self.coHitAndStandMaster().Coroutine();
                }
            }
            else
            {
                // Standing on a split hand leaves the dealer waiting and shows the buttons for the
                // next hand.
                PlayerSystem.ShowTotalValue(player);
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new ShowHideGameBtnsPanel()
                {
                    IsShow = true,
                    IsUseDouble = PlayerSystem.IsDoubleCurrentHand(player),
                    IsUseSplit = PlayerSystem.IsSplitCurrentHand(player),
                    HandTotalValue= PlayerSystem.TotalValueByCurrentHand(player),
                }); 
            }
        }

        /// <summary>
        /// 庄家要牌模拟
        /// </summary>
        /// <param name="self"></param>
        private static async ETTask coHitAndStandMaster(this CardTable self)
        {
            Player player = self.GetPlayerBySeatIndex(0);
            // If every player hand has bust, the loop below draws nothing, and the dealer only
            // reveals cards and settles.
            bool isAllBush = PlayerSystem.IsBushAllHand(player);

            Player master = self.GetPlayerBySeatIndex(1);
            HandSystem.ShowAllCard(master.handComp);
            // Drawing continues while the dealer hand's IsHitting stays true. This loop never
            // clears IsHitting itself, so stopping depends on the hand's state after each AddCard.
            while (master.handComp.IsHitting && isAllBush == false) //庄家继续要牌
            {
                Card card = await DeckComponentSystem.DrawCard(DeckComponent.Instance);
                PlayerSystem.AddCard(master, card);
                await TimerComponent.Instance.WaitAsync(1000);
                // The total is shown as soon as hitting stops. The call after the loop covers the
                // case where no card was drawn.
                if (!master.handComp.IsHitting)
                {
                    PlayerSystem.ShowTotalValue(master);
                }
            }

            PlayerSystem.ShowTotalValue(master);
            if (PlayerSystem.IsBushByCurrentHand(master))
            {
                //爆牌
                await HandSystem.coTweenBust(master.handComp);
            }

            //当前手牌结算
            await self.coSettlement(false);
        }

        /// <summary>
        /// 在一局结算
        /// </summary>
        /// <returns></returns>
        private static async ETTask coSettlement(this CardTable self, bool isBlackJack)
        {
            // 1.1 s pause before the bet total is hidden and settlement runs.
            await TimerComponent.Instance.WaitAsync(1100);

            //总下注隐藏
            ShowHideBetTotalAmount showTotal = new ShowHideBetTotalAmount()
            {
                IsShow = false,
            };
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), showTotal);

            Player master = self.GetPlayerBySeatIndex(1);
            // When isBlackJack is true the dealer counts as 0; otherwise the dealer hand's total
            // is used. For example, a dealer 19 gives Settlement(player, 19).
            int masterTotalValue = isBlackJack ? 0 : HandSystem.TotalValue(master.handComp);
            await PlayerSystem.Settlement(self.GetPlayerBySeatIndex(0), masterTotalValue);
            //筹码位置开始下一次结算
            await self.coNextRound();
            await self.ClearChips();
        }

        private static async ETTask ClearChips(this CardTable self)
        {
            //清除筹码
            for (int i = self.chipRoot.childCount - 1; i >= 0; i--)
            {
                // The loop walks from the last child back to index 0. GameObject.Destroy takes
                // effect at the end of the frame, so childCount does not shrink during the loop.
                GameObject.Destroy(self.chipRoot.GetChild(i).gameObject);
            }
            ShowHideBetTotalAmount showTotal = new ShowHideBetTotalAmount()
            {
                IsShow = false,
            };
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), showTotal);
            // Marks the round as finished, so the next PlayerBetChip tries a reshuffle first.
            self.IsEndSettlement = true;
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// 根据座位索引获取玩家
        /// </summary>
        /// <param name="self"></param>
        /// <param name="seatIndex"></param>
        /// <returns></returns>
        private static Player GetPlayerBySeatIndex(this CardTable self, int seatIndex)
        {
            // Any seat index other than 0 or 1 returns null.
            Player ret = null;
            switch (seatIndex)
            {
                case 0:
                    ret = self.mPlayer;
                    break;
                case 1:
                    ret = self.mMaster;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 获取玩家总下注金额
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int GetPlayerBetChipAll(this CardTable self)
        {
            // This sums the bet over all of the player's hands, whereas GetPlayerBetChipByCurrHand
            // covers only the current hand.
            return PlayerSystem.GetBetChipAll(self.GetPlayerBySeatIndex(0));
        }

    }
}
