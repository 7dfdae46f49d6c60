/*
 * Runs one blackjack hand. It builds the hand's visuals under a HandRoot object, places and
 * animates dealt cards, and scores the hand with soft aces. It also tracks the main and insurance
 * bets as chip objects and label text, and settles the bet against the dealer's total. Awake must
 * run first, because every other method reads the root, indicators and labels it creates. Cards
 * enter through AddCard, and TotalValue feeds IsBlackJack, ShowTotalValue, AIUpdateIsHitting and
 * SettlementBitChip. Chips placed by BitChipAdd are kept in goChips so the win, push, lose and
 * bust tweens can later sweep them off, and Clear resets the hand for the next round.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace ET
{
    public static class HandSystem
    {
        /// <summary>
        /// Starts the hand as still hitting and unsplit and creates HandRoot under the parent
        /// player's root. Each result indicator is instantiated hidden at the hand's origin, except
        /// the arrow, which sits 1.85 units above it.
        /// </summary>
        public static void Awake(this Hand self,EHandType ehandType)
        {
            self.handType = ehandType;
            self.IsHitting = true;
            self.IsSplitCards = false;
            var player = self.GetParent<Player>();
            self.handRoot = new GameObject("HandRoot");
            self.handRoot.transform.parent = player.playerRoot.transform;
            self.handRoot.transform.localPosition = Vector3.zero;

            GameObject objHandBust = DataMgr.LoadGameObject<GameObject>("HandBust");
            self.handBust = GameObject.Instantiate(objHandBust);
            self.handBust.transform.parent = self.handRoot.transform;
            self.handBust.transform.localPosition = Vector2.zero;
            self.handBust.SetActive(false);

            GameObject objHandLose = DataMgr.LoadGameObject<GameObject>("HandLose");
            self.handLose = GameObject.Instantiate(objHandLose);
            self.handLose.transform.parent = self.handRoot.transform;
            self.handLose.transform.localPosition = Vector2.zero;
            self.handLose.SetActive(false);

            GameObject objHandPush = DataMgr.LoadGameObject<GameObject>("HandPush");
            self.handPush = GameObject.Instantiate(objHandPush);
            self.handPush.transform.parent = self.handRoot.transform;
            self.handPush.transform.localPosition = Vector2.zero;
            self.handPush.SetActive(false);

            GameObject objHandWin = DataMgr.LoadGameObject<GameObject>("HandWin");
            self.handWin = GameObject.Instantiate(objHandWin);
            self.handWin.transform.parent = self.handRoot.transform;
            self.handWin.transform.localPosition = Vector2.zero;
            self.handWin.SetActive(false);

            GameObject objHandBlackJack = DataMgr.LoadGameObject<GameObject>("HandBlackJack");
            self.handBlackJack = GameObject.Instantiate(objHandBlackJack);
            self.handBlackJack.transform.parent = self.handRoot.transform;
            self.handBlackJack.transform.localPosition = Vector2.zero;
            self.handBlackJack.SetActive(false);

            GameObject objHandPerfect = DataMgr.LoadGameObject<GameObject>("HandPerfect");
            self.handPerfect = GameObject.Instantiate(objHandPerfect);
            self.handPerfect.transform.parent = self.handRoot.transform;
            self.handPerfect.transform.localPosition = Vector2.zero;
            self.handPerfect.SetActive(false);

            GameObject objHandArrow = DataMgr.LoadGameObject<GameObject>("HandArrow");
            self.handArrow = GameObject.Instantiate(objHandArrow);
            self.handArrow.transform.parent = self.handRoot.transform;
            self.handArrow.transform.localPosition = new Vector3(0,1.85f,0);
            self.handArrow.SetActive(false);
            
            // 异步加载
            DataMgr.LoadGameObject<GameObject>("HandInfo", (ohandInfo) =>
            {
                // handInfo and txtScore stay unassigned until this callback runs, so
                // ShowTotalValue, HideTotalValue and Clear need this load to have finished.
                GameObject ObjInfo = GameObject.Instantiate(ohandInfo);
                ObjInfo.transform.parent = self.handRoot.transform;
                ObjInfo.transform.localPosition = Vector2.zero;
                self.handInfo = ObjInfo;
                self.txtScore = ObjInfo.GetComponentInChildren<TMPro.TextMeshPro>();
                self.handInfo.SetActive(false);
            });
            
            
           // handChip and txtBitChip also arrive only in this callback, and AddCard, Clear and
           // ShowBitChip read them. The label is filled here once so it starts from the current
           // BitChip and BitInsureChip.
           DataMgr.LoadGameObject<GameObject>("HandChip", (ohandChip) =>
            {
                GameObject ObjInfo = GameObject.Instantiate(ohandChip);
                ObjInfo.transform.parent = self.handRoot.transform;
                ObjInfo.transform.localPosition = Vector2.zero;
                self.handChip = ObjInfo;
                self.txtBitChip =ObjInfo.transform.Find("txtBitChip").GetComponent<TMPro.TextMeshPro>();
                self.ShowBitChip();
                self.handChip.SetActive(false);
                self.handChip.transform.localPosition = new Vector3(0, 0, 0);
            });
            
        }

        /// <summary>
        /// Clear runs before the root is destroyed, so the hand's cards go back to the deck first.
        /// Destroying handRoot then removes the indicator objects parented under it.
        /// </summary>
        public static void Destroy(this Hand self)
        {
            self.Clear();
            GameObject.Destroy(self.handRoot);
        }
        
        /// <summary>
        /// True for any two-card hand, whatever the card values.
        /// </summary>
        public static bool IsDouble(this Hand self)
        {
            return self.Count() == 2;
        }
        /// <summary>
        /// Compares card values, not faces, so any two cards of equal value count as a pair.
        /// </summary>
        public static bool IsSplit(this Hand self)
        {
            return self.Count() == 2 && self.Cards[0].value == self.Cards[1].value;
        }
        public static bool IsAceByFirstCard(this Hand self)
        {
            return self.Count() > 0 && self.Cards[0].isAce;
        }

        /// <summary>
        /// Only an unsplit main hand can be a blackjack: exactly two cards, a total of 21 and one
        /// ace. A split hand, or a main hand that has been split, always returns false.
        /// </summary>
        public static bool IsBlackJack(this Hand self)
        {
            bool blackjacking = false;
            if (!self.IsSplitCards && self.handType == EHandType.Main)
            {
                blackjacking = self.TotalValue() == 21 && self.Count() == 2 && self.AcesCount() == 1;
            }
            return blackjacking;


        }

        /// <summary>
        /// Marks this hand as split, which stops IsBlackJack from returning true for it. It then
        /// removes the second card and returns it for the new split hand.
        /// </summary>
        public static Card GetSplitCard(this Hand self)
        {
            self.IsSplitCards = true;
            var card = self.Cards[1];
            self.Cards.Remove(card);
            return card;
        }
        
        /// <summary>
        /// Slides the whole hand sideways in 0.4 seconds. coSplit moves the two hands to 1.8 and
        /// -1.8, and ClearSplit returns the main hand to 0.
        /// </summary>
        public static void SplitTween(this Hand self,float endx)
        {
            self.handRoot.transform.DOLocalMoveX(endx, 0.4f);
        }
        
        /// <summary>
        /// Insurance changes only the amount and the label; no chip object is spawned for it.
        /// </summary>
        public static void BuyInsureChipAdd(this Hand self,int bit)
        {
            self.BitInsureChip += bit;
            self.ShowBitChip();
        }

        /// <summary>
        /// Each call adds one chip object for this amount, so betting 100 and then 25 leaves two
        /// chips in goChips.
        /// </summary>
        public static void BitChipAdd(this Hand self,int bit)
        {
            self.BitChip += bit;
            self.AddChipGameObject(bit);
            self.ShowBitChip();
        }
        
        /// <summary>
        /// Recovers amounts from chip object names, which AddChipGameObject sets to
        /// Chip&lt;amount&gt;. A chip named Chip125 yields 125.
        /// </summary>
        public static int[] GetChips(this Hand self)
        {
            var arrChips = new int[self.goChips.Count];
            for (int i = 0; i < self.goChips.Count; i++)
            {
                arrChips[i] = int.Parse(self.goChips[i].name.Replace("Chip", ""));
            }

            return arrChips;
        }


        /// <summary>
        /// Picks the prefab for an amount. An exact denomination is used as is; otherwise it takes
        /// the largest denomination strictly below the amount, falling back to the smallest. For
        /// 300 the loop passes 5, 25 and 100, giving Chip100; for 3 nothing is smaller, so the
        /// result stays Chip5.
        /// </summary>
        private static string GetChipName(int chipNum)
        {
            int[] chips = { 5, 25, 100, 500, 1000};
            foreach(var num in chips)
            {
                if(chipNum == num)
                {
                    return $"Chip{num}";
                }
            }
            var finalNum = chips[0];
            for(int i = 0; i < chips.Length; i++)
            {
                if(chipNum > chips[i])
                {
                    finalNum = chips[i];
                }
            }

            return $"Chip{finalNum}";
        }
        
        /// <summary>
        /// The chip spawns at y = -4 under the table's chip root and tweens in 0.5 seconds to a
        /// random spot. After dividing by 100, x falls in the -1.5 to 1.5 range and y in the 0.1 to
        /// 1.1 range.
        /// </summary>
        private static void AddChipGameObject(this Hand self,int chipNum)
        {
            var objChip = DataMgr.LoadGameObject<GameObject>(GetChipName(chipNum));
            if (objChip != null)
            {
                var offsetY = -4;
                Vector3 pos = new Vector3(0, offsetY, 0);
                var go = GameObject.Instantiate(objChip);
                go.transform.parent = CardTable.Instance.chipRoot;
                go.transform.localPosition = pos;
                // The chip is named after the bet amount, not the prefab denomination, so GetChips
                // reports what was actually bet.
                go.name = $"Chip{chipNum}";
                var x = RandomGenerator.RandomNumber(-150, 150);
                var y = RandomGenerator.RandomNumber(10, 110);
                Vector3 endpos = new Vector3(x/100f, y/100f, 0);
                go.transform.DOLocalMove(endpos, 0.5f).OnComplete(()=>
                {
                    // 筹码添加完成
                    var scene = self.DomainScene();
                    // Publishing only after the tween lets the bet total appear once the chip has
                    // landed.
                    EventSystem.Instance.Publish(scene, new UIEvent.ShowHideBetTotalAmount(){ IsShow = true});
                });
                self.goChips.Add(go);
            }
        }

        /// <summary>
        /// Builds the rich-text bet label. With BitChip 100 and BitInsureChip 50 it reads Bet: $100
        /// + $50; the insurance part is left out while that bet is zero.
        /// </summary>
        private static void ShowBitChip(this Hand self)
        {
            var showTxt = $"<color=#FFFF00>Bet:</color><color=#FFFFFF>${self.BitChip}</color>";
            if (self.BitInsureChip>0)
            {
                showTxt += $" + ${self.BitInsureChip}";
            }
            self.txtBitChip.text = showTxt;
        }

        public static void HideTotalValue(this Hand self)
        {
            self.handInfo.SetActive(false);
        }
        /// <summary>
        /// Shows the score label beside the cards. For a split player, it also shows the arrow over
        /// this hand while the hand is still being played.
        /// </summary>
        public static void ShowTotalValue(this Hand self)
        {
            var player = self.GetParent<Player>();
            
            self.handInfo.SetActive(true);
            if (player.IsSplit() && self.IsHitting)
            {
                self.handArrow.SetActive(true);
            }
            else
            {
                self.handArrow.SetActive(false);
            }

            var offset = 0.1f;
            // Keeps the label just right of the cards: with three cards, x is 0.1 + 0.165 × 3 =
            // 0.595.
            var endPos = new Vector3(offset + 0.165f * self.Count(), 0.34f, 0);
            self.handInfo.transform.localPosition = endPos;
            
            var max = self.TotalValue();
            var min = self.AcesTotalMiniValue();

            // Both totals are shown only for a player's soft hand that is still hitting. A hand
            // summing to 17 with one ace has max 17 and min 7, so it shows 7/17 in the smaller
            // font. A blackjack, a total over 21, a hand with no ace, a dealer hand or a stood
            // hand shows max alone.
            if (self.AcesCount() > 0 && max <= 21 && !self.IsBlackJack() && max != min && self.IsHitting && player.PlayerIdentity==EPlayerIdentity.Player)
            {
                self.txtScore.fontSize = 4;
                self.txtScore.text = min.ToString() + "/" + max.ToString();
            }
            else
            {
                self.txtScore.fontSize = 5;
                self.txtScore.text = max.ToString();
            }

            // Standing on exactly 21 plays the BlackJack or Perfect banner.
            if (!self.IsHitting && max == 21)
            {
                self.coEffect21().Coroutine();
            }
        }

        /// <summary>
        /// When the first card is worth 10 or more, bounces the second card up 0.2 and back, each
        /// half lasting 0.5 seconds. It then waits the full 1000 ms so the caller resumes after the
        /// bounce; otherwise it returns at once.
        /// </summary>
        public static async ETTask coCheckBlackJackTween(this Hand self)
        {
            if (self.Count() == 2 && self.Cards[0].value >= 10)
            {
                // 上移+下移
                var t = 1000;
                var animTime = t / 2 / 1000f;
                var card = self.Cards[1];
                var x = card.objCard.transform.localPosition.x;
                var y = card.objCard.transform.localPosition.y;
                var z = card.objCard.transform.localPosition.z;
                float offsetY = 0.2f;   // 上下移动的幅度
                var se = DOTween.Sequence();
                
                // 向上移动
                se.Append(card.objCard.transform.DOLocalMove(new Vector3(x, y + offsetY, z), animTime));
                
                // 向下移动
                se.Append(card.objCard.transform.DOLocalMove(new Vector3(x, y, z), animTime));
                    
                await TimerComponent.Instance.WaitAsync(t);
            }
            await ETTask.CompletedTask;
        }
        
        /// <summary>
        /// The blackjack banner stays for 1200 ms; any other 21 shows the Perfect banner for 1000
        /// ms.
        /// </summary>
        private static async ETTask coEffect21(this Hand self)
        {
            if (self.IsBlackJack())
            {
                self.handBlackJack.SetActive(true);

                await TimerComponent.Instance.WaitAsync(1200);

                self.handBlackJack.SetActive(false);
            }
            else
            {
                self.handPerfect.SetActive(true);

                await TimerComponent.Instance.WaitAsync(1000);

                self.handPerfect.SetActive(false);
            }
            await ETTask.CompletedTask;
        }
        
        
        public static int Count(this Hand self)
        {
            return self.Cards.Count;
        }

        public static int AcesCount(this Hand self)
        {
            return self.Cards.Where(w => w.isAce).Count();
        }
        
        
        /// <summary>
        /// Lays out the new card, reparents it under handRoot and animates it into place. The
        /// card's sprite is chosen only when the move-and-rotate sequence ends.
        /// </summary>
        public static void AddCard(this Hand self,Card card)
        {
            self.Cards.Add(card);
            var number = self.Count();
            bool isSecondCard = number == 2;

            var oldPos = card.objCard.transform.localPosition;
            // Negates the card's z before layout; this negated z is kept as the target z below.
            card.objCard.transform.localPosition = new Vector3(oldPos.x,oldPos.y,-oldPos.z);
            
            // With n cards held, including the new one, the new card targets x = -0.5 +
            // CARD_SPACING_DISTANCE × n.
            var x = -0.5f + Hand.CARD_SPACING_DISTANCE * number;   // 计算卡牌横坐标
            
            if (number > 2)
            {
                // From the third card on, the new card's target is pulled 0.165 × (n - 2) to the
                // left, and every earlier card slides 0.165 to the left. For the fourth card, the
                // pull is 0.33.
                x = -0.5f + Hand.CARD_SPACING_DISTANCE * number - 0.165f*(number-2); 
                
                // 向左平移已显示出的牌 移动最新一张，保证左右卡牌间距一致
                foreach (var card2 in self.Cards)
                {
                    if (card2 != card)
                    {
                        var x2 = card2.objCard.transform.localPosition.x-0.165f;
                        card2.objCard.transform.DOLocalMoveX(x2, 0.4f);
                    }
                }
            }
            
            var y = 0;
            var z = card.objCard.transform.localPosition.z;
            var player = self.Parent as Player;
            card.objCard.transform.SetParent(self.handRoot.transform);
            // The bet chip display is shown only for the player, never for the dealer.
            self.handChip.SetActive(player.PlayerIdentity==EPlayerIdentity.Player);
            
            var se = DOTween.Sequence();
            // Both tweens are joined, so the 0.8 second move and the 0.2 second turn upright run
            // together. The appended callback runs when the longer move ends.
            se.Join(card.objCard.transform.DOLocalMove(new Vector3(x, y, z), 0.8f));

            se.Join(card.objCard.transform.DOLocalRotate(Vector3.zero, 0.2f)); 

            se.AppendCallback(() =>
            {
                // The dealer's second card gets imgBg instead of img and keeps it until
                // ShowAllCard swaps in img.
                if (isSecondCard && player.PlayerIdentity==EPlayerIdentity.Makers)
                {
                    card.mSprite.sprite = card.imgBg; 
                }
                else
                {
                    card.mSprite.sprite = card.img; 
                }
            });
        }


        // 游戏结束时 广家手牌显示
        public static void ShowAllCard(this Hand self)
        {
            // Sets every card to img, including the dealer's second card that AddCard left on
            // imgBg.
            foreach (var card in self.Cards)
            {
                card.mSprite.sprite = card.img;
            }
        }

        /// <summary>
        /// Resets the hand for a new round. Flags go back to hitting and unsplit, the indicators
        /// and chip display are hidden, and cards lose the grey from coTweenEffect before going
        /// back to the deck. Finally, the card and chip lists are emptied.
        /// </summary>
        public static void Clear(this Hand self)
        {
            self.IsHitting = true;
            self.IsSplitCards = false;
            self.handInfo.SetActive(false);
            self.handPush.SetActive(false);
            self.handBust.SetActive(false);
            self.handChip.SetActive(false);
            foreach (var c in self.Cards)
            {
                c.mSprite.color = Color.white;
                DeckComponentSystem.CollectCardBoxLeft(DeckComponent.Instance, c);
            }
            self.Cards.Clear();
            self.goChips.Clear();
        }
        
        
        /// <summary>
        /// True if any card's value is among the given values; with no values given it is false.
        /// </summary>
        public static bool ContainsEqual(this Hand self,params int[] cardValues)
        {
            return self.Cards.Count(c => cardValues.Contains(c.value)) > 0;
        }
        
        /// <summary>
        /// True if at least one card is worth cardValue or more.
        /// </summary>
        public static bool ContainsEqualOrHigher(this Hand self,int cardValue)
        {
            return self.Cards.Count(c => c.value >= cardValue) > 0;
        }

        /// <summary>
        /// Adds up card values, then takes 10 off once per ace, but only while the total is over
        /// 21. Cards worth 11, 11 and 9, where both 11s are aces, sum to 31; one reduction gives 21
        /// and the loop stops.
        /// </summary>
        public static int TotalValue(this Hand self)
        {
            var cards = self.Cards;
            var x = cards.Sum(s => s.value);
            int aceCount = cards.Count(c => c.isAce);
            while (aceCount-- > 0 && x > 21)
            {
                x -= 10;
            }

            return x;
        }
        
        /// <summary>
        /// Takes 10 off for every ace unconditionally, giving the smallest total. ShowTotalValue
        /// compares this with TotalValue to detect a soft hand.
        /// </summary>
        private static int AcesTotalMiniValue(this Hand self)
        {
            var cards = self.Cards;
            var x = cards.Sum(s => s.value);
            int aceCount = cards.Where(w => w.isAce).Count();
            while (aceCount-- > 0)
            {
                x -= 10;
            }

            return x;
        }


        /// <summary>
        /// Dealer rule: stand on 17 or more. Soft totals are included, since TotalValue has already
        /// reduced the aces.
        /// </summary>
        public static void AIUpdateIsHitting(this Hand self)
        {
            if (self.TotalValue() >= 17)
            {
                self.IsHitting = false;
            }
            else
            {
                self.IsHitting = true;
            }
        }

        /// <summary>
        /// Drops both bets to zero and refreshes the label; no chip moves and no cash is paid.
        /// </summary>
        public static async ETTask Surrender(this Hand self)
        {
            // 氪金筹码都变成0
            self.BitChip = 0;
            self.BitInsureChip = 0;
            self.ShowBitChip();
            await ETTask.CompletedTask;
        }
        
        /// <summary>
        /// Settles this hand against the dealer's total and then clears both bets. A bust loses
        /// even when the dealer also busts. A dealer bust or a higher total wins and pays BitChip
        /// with the blackjack flag; a lower total loses; equal totals push. Losses add 20 dice
        /// progress and a push adds 25.
        /// </summary>
        public static async ETTask SettlementBitChip(this Hand self,int masterTotalValue)
        {
            var totalValue = self.TotalValue();
            // 玩家和庄家都BUST
            if (totalValue > 21 && masterTotalValue > 21)
            {
                UserData.Instance.AddDiceProgress(20);
            }
            else if (totalValue > 21) // 玩家BUST
            {
                UserData.Instance.AddDiceProgress(20);
            }
            else if (masterTotalValue > 21) // 庄家BUST
            {
                // The win tween is awaited before cash is credited.
                await self.coTweenWin();
                UserData.Instance.WinCash(self.BitChip,self.IsBlackJack());
            }
            else if (totalValue > masterTotalValue)
            {
                await self.coTweenWin();
                UserData.Instance.WinCash(self.BitChip,self.IsBlackJack());
            }
            else if (self.TotalValue() < masterTotalValue)
            {
                UserData.Instance.AddDiceProgress(20);
                await self.coTweenLose();
            }
            else // push
            {
                UserData.Instance.AddDiceProgress(25);
                await self.coTweenPush();
                UserData.Instance.PushCash(self.BitChip);
            }

            // Insurance pays through WinCash with the blackjack flag false whenever the dealer
            // ends on 21, however the main bet settled.
            if (self.BitInsureChip>0 && masterTotalValue == 21)
            {
                UserData.Instance.WinCash(self.BitInsureChip,false);
            }
            
            self.BitChip = 0;
            self.BitInsureChip = 0;
            self.ShowBitChip();
            await ETTask.CompletedTask;
        }
        
        /// <summary>
        /// Spawns a winning chip for one existing chip. It appears at y = 4 with a random x, draws
        /// at sorting order 100 and slides to (0, -4) in 0.8 seconds. It joins goChips so that
        /// PushChips hides it with the rest.
        /// </summary>
        private static void CopyChipGameObject(this Hand self,string chipName)
        {
            // chipName is "Chip<amount>"; the prefab is that amount's denomination, as AddChipGameObject picks it.
            var objChip = DataMgr.LoadGameObject<GameObject>(GetChipName(int.Parse(chipName.Replace("Chip", ""))));
            if (objChip != null)
            {
                var offsetX = RandomGenerator.RandomNumber(-150, 150);
                Vector3 pos = new Vector3(offsetX / 100f, 4, 0);
                var go = GameObject.Instantiate(objChip);
                go.transform.parent = CardTable.Instance.chipRoot;
                go.transform.localPosition = pos;
                go.name = "win" + chipName;
                go.GetComponent<SpriteRenderer>().sortingOrder = 100;
                go.transform.DOLocalMove(new Vector3(0, -4, 0), 0.8f);
                self.goChips.Add(go);
            }
        }
        
        public static async ETTask coTweenWin(this Hand self)
        {
            self.handWin.SetActive(true);
            // Iterates a snapshot because CopyChipGameObject appends to goChips, and enumerating
            // the live list while it grows would throw.
            var chipObjs = self.goChips.ToArray();
            foreach (var chip in chipObjs)
            {
                chip.GetComponent<SpriteRenderer>().sortingOrder = 100;
                self.CopyChipGameObject(chip.name);
            }

            // Win and push send the chips to y = -4, where the bets came from; lose and bust send
            // them to y = 4.
            var pos = new Vector3(0, -4, 0);
            await self.PushChips(pos);
            
            self.handWin.SetActive(false);
            await ETTask.CompletedTask;
        }
        public static async ETTask coTweenPush(this Hand self)
        {
            self.handPush.SetActive(true);
            var pos = new Vector3(0, -4, 0);
            await self.PushChips(pos);
            self.handPush.SetActive(false);
            await ETTask.CompletedTask;
        }
        
        public static async ETTask coTweenLose(this Hand self)
        {
            await self.coTweenEffect(self.handLose);
            await ETTask.CompletedTask;
        }
        public static async ETTask coTweenBust(this Hand self)
        {
            await self.coTweenEffect(self.handBust);
            await ETTask.CompletedTask;
        }
        /// <summary>
        /// Shows the given indicator, greys the cards and sweeps the chips to y = 4. The indicator
        /// is hidden once PushChips returns, and Clear later restores the card colour.
        /// </summary>
        private static async ETTask coTweenEffect(this Hand self,GameObject effect)
        {
            effect.SetActive(true);
            foreach (var card in self.Cards)
            {
                card.mSprite.color = Color.gray;
            }
            var pos = new Vector3(0, 4, 0);
            await self.PushChips(pos);
            effect.SetActive(false);
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// Moves every chip to endPos in 0.8 seconds and hides each one on arrival. The 900 ms wait
        /// outlasts the tweens, so callers continue after the chips are gone.
        /// </summary>
        public static async ETTask PushChips(this Hand self,Vector3 endPos)
        {
            foreach (var go in self.goChips)
            {
                go.GetComponent<SpriteRenderer>().sortingOrder = 100;
                go.transform.DOLocalMove(endPos, 0.8f).OnComplete(() =>
                {
                    go.SetActive(false);
                });
            }
            
            await TimerComponent.Instance.WaitAsync(900);
            await ETTask.CompletedTask;
        }
    }
}
