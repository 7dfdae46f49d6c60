/*
 * Runs the card-table screen. InitUI binds the panel's widgets and builds the maps, puzzles, cash
 * and 3D dice; the other methods are called as a round goes on. Betting goes through ShowBetPanel,
 * ClickBetChip and EndBetChip, which share the betChips list: EndBetChip charges its sum and
 * publishes PlayerBetChip, and a later Double is priced from the same list. Button and insurance
 * actions all leave through ClickPlayerActionSend as PlayerActionSend events. A dice roll runs
 * coRandomDice, then coTweenDice, then coGotoMap, and guide ids show or close the guide along
 * these paths.
 */
using System;
using System.Linq;
using ET.EventCMD;
using ET.UIEvent;
using FairyGUI;
using UnityEngine;

namespace ET
{
    [FriendOf(typeof(UIWindow))]
    [FriendOf(typeof(UIGamePlay))]
    public static class UIGamePlaySystem
    {
        /// <summary>
        /// Binds every field to the view and builds the table screen: the menu, both maps, one
        /// puzzle per atlas being collected, the cash and dice, and the 3D dice.
        /// </summary>
        public static void InitUI(this UIGamePlay self)
        {
            // The panel is taken from the parent UIWindow, so this component must sit under a
            // UIWindow whose mPanel is already built; every GetChild lookup below reads from it.
            UIWindow uiWindow = (self.Parent as UIWindow);
            self.mPanel = uiWindow.mPanel;

            self.btnDice = self.mPanel.GetChild("btnDice").asButton;
            // onClick.Set replaces any earlier handler rather than adding one; the roll runs
            // fire-and-forget, and coRandomDice keeps rolls from overlapping.
            self.btnDice.onClick.Set(() => { self.coRandomDice().Coroutine(); });

            // The menu opens on its button and closes on any touch outside it (StageTouchBegin).
            self.menuBtnsPanel = self.mPanel.GetChild("menuBtnsPanel").asCom;
            self.menuBtnsPanel.visible = false;
            self.btnMenu = self.mPanel.GetChild("btnMenu").asButton;
            self.btnMenu.onClick.Set(() => { self.menuBtnsPanel.visible = true; });
            self.menuBtnsPanel.GetChild("btnRule").asButton.onClick.Set(() =>
            {
                self.menuBtnsPanel.visible = false;
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIGameRule);
            });
            self.menuBtnsPanel.GetChild("btnSetting").asButton.onClick.Set(() =>
            {
                self.menuBtnsPanel.visible = false;
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UISetting);
            });
            self.menuBtnsPanel.GetChild("btnHome").asButton.onClick.Set(() =>
            {
                self.menuBtnsPanel.visible = false;
                EventSystem.Instance.Publish(self.DomainScene(), new ExitGameScene());
            });

            // Two MapComponent children wrap the small and the big map view; coGotoMap moves both
            // by the same step.
            self.mMapComponent = self.AddChild<MapComponent, GComponent>(self.mPanel.GetChild("map").asCom);
            self.mMapBigComponent = self.AddChild<MapComponent, GComponent>(self.mPanel.GetChild("mapBig").asCom);

            self.topHeaderPanel = self.mPanel.GetChild("topHeaderPanel").asCom;
            self.txtDebris = self.topHeaderPanel.GetChild("txtDebris").asTextField;
            GameObject itemPuzzle = DataMgr.LoadGameObject<GameObject>("ItemPuzzle");
            // Atlas ids fill the header slots puzzle1, puzzle2, and so on, in order: ids [3, 8]
            // put 3 in puzzle1 and 8 in puzzle2. The header needs one slot for each returned id.
            int[] atlasIds = UserDataSystem.GetCollectingTask(UserData.Instance);
            for (int i = 0; i < atlasIds.Length; i++)
            {
                self.InitPuzzleComponent(self.topHeaderPanel.GetChild("puzzle" + (i + 1)).asCom, itemPuzzle, atlasIds[i]);
            }
            self.RefreshPuzzleComponent();

            // The action, insurance and bet panels stay hidden until the round asks for them.
            self.btnsPanel = self.mPanel.GetChild("btnsPanel").asCom;
            self.btnsPanel.visible = false;
            self.showBtns = self.mPanel.GetTransition("showBtns");
            self.insuredPanel = self.mPanel.GetChild("insuredPanel").asCom;
            self.insuredPanel.visible = false;
            self.showInsured = self.mPanel.GetTransition("showInsured");

            self.betPanel = self.mPanel.GetChild("betPanel").asCom;
            self.betPanel.visible = false;
            self.txtBitTip = self.mPanel.GetChild("txtBitTip").asTextField;
            self.txtBitTip.visible = false;
            self.txtMyBetCash = self.mPanel.GetChild("txtMyBetCash").asTextField;
            self.txtMyBetCash.visible = false;
            self.betAmountPanel = self.mPanel.GetChild("betAmountPanel").asCom;
            self.betAmountPanel.visible = false;
            self.chipsListView = self.betAmountPanel.GetChild("chipsListView").asList;
            self.txtBetTotalAmount = self.betAmountPanel.GetChild("txtBetTotalAmount").asTextField;

            self.cashPanel = self.mPanel.GetChild("cashPanel").asCom;
            self.txtMyCash = self.cashPanel.GetChild("txtMyCash").asTextField;
            // N0 prints a whole number with group separators, e.g. 12500 as 12,500 in an English
            // culture.
            self.txtMyCash.text = string.Format("{0:N0}", UserDataSystem.GetCash(UserData.Instance));
            self.RefreshDice();

            // The dice prefab arrives through a callback, so diceRoot and the two dice transforms
            // stay unset until it runs.
            self.Load3DTouzi();
            // The handler is registered on the global Stage, which outlives this window; Destroy
            // removes it again.
            Stage.inst.onTouchBegin.Add(self.StageTouchBegin);

            // Guide step 102 explains the table once it is open.
            if (UserDataSystem.GetGuideId(UserData.Instance) == 102)
            {
                UIGuideHelper.ShowUIGuide();
            }
        }

        /// <summary>
        /// Undoes what InitUI set up outside the panel: the stage touch handler, and the dice and
        /// puzzle GameObjects shown through GoWrapper, which are destroyed here explicitly.
        /// </summary>
        public static void Destroy(this UIGamePlay self)
        {
            Stage.inst.onTouchBegin.Remove(self.StageTouchBegin);
            GameObject.Destroy(self.diceRoot);
            foreach (var com in self.puzzleComs.Values)
            {
                GameObject.Destroy(com.objRoot);
            }
            self.puzzleComs.Clear();
        }

        /// <summary>
        /// The whole bet on the table, split hand included.
        /// </summary>
        public static void ShowHideMyBetCash(this UIGamePlay self, bool isShow)
        {
            self.txtMyBetCash.visible = isShow;
            if (isShow)
            {
                self.txtMyBetCash.text = string.Format("${0:N0}", CardTableSystem.GetPlayerBetChipAll(CardTable.Instance));
            }
        }

        /// <summary>
        /// Makes one copy of the puzzle prefab, binds it to the config for id and hosts it in the
        /// slot's holder graph. The component is stored under id so that Refresh and Change can
        /// reach it. When id is absent from the table, TryGetValue leaves config null and that null
        /// is passed on to Init.
        /// </summary>
        private static void InitPuzzleComponent(this UIGamePlay self, GComponent puzzle,  GameObject obj, int id)
        {
            var holder = puzzle.GetChild("holder").asGraph;
            var go = GameObject.Instantiate(obj);
            PuzzleConfig config;
            DataMgr.tables.TbPuzzleConfig.DataMap.TryGetValue(id, out config);
            PuzzleComponent com = new PuzzleComponent();
            PuzzleComponentSystem.Init(com, go, config);
            var wrapper = new GoWrapper(go);
            holder.SetNativeObject(wrapper);
            self.puzzleComs.Add(id, com);
        }

        /// <summary>
        /// Keeps the existing components and their GameObjects and gives each a new config. Pairing
        /// goes by enumeration position: the first value gets list[0], the next list[1], and so on.
        /// The list must therefore hold at least as many ids as puzzleComs has entries, and the
        /// dictionary keys stay as they were.
        /// </summary>
        public static void ChangePuzzleComponent(this UIGamePlay self)
        {
            int index = 0;
            var list = UserDataSystem.GetCollectingTask(UserData.Instance);
            
            foreach (var com in  self.puzzleComs.Values)
            {
                var id = list[index];
                PuzzleConfig config;
                DataMgr.tables.TbPuzzleConfig.DataMap.TryGetValue(id, out config);
                PuzzleComponentSystem.ChangeConfig(com, config);
                index++;
            }
            
            RefreshPuzzleComponent(self);
        }
        
        public static void RefreshPuzzleComponent(this UIGamePlay self)
        {
            int num = UserDataSystem.GetCollectTotalNum(UserData.Instance);
            // The collected count is shown over a fixed 27, e.g. 5 collected reads 5/27.
            self.txtDebris.text = $"{num}/27";
            foreach (var com in self.puzzleComs)
            {
                PuzzleComponentSystem.RefreshUI(com.Value);
            }
        }

        /// <summary>
        /// Runs on every stage touch. A touch inside menuBtnsPanel leaves the menu open so its own
        /// buttons still get the click, and each of those buttons closes the menu itself.
        /// </summary>
        public static void StageTouchBegin(this UIGamePlay self, EventContext context)
        {
            var target = GRoot.inst.touchTarget;
            if (!self.menuBtnsPanel.IsAncestorOf(target))
            {
                 self.menuBtnsPanel.visible = false;
            }
        }
        /// <summary>
        /// Counts the cash label from start to end over one second, showing the floored tween value
        /// on each frame. On completion the label is set to end exactly, so the floor cannot leave
        /// it one short.
        /// </summary>
        public static void TweenToMyCash(this UIGamePlay self, int start, int end)
        {
            GTween.To(start, end, 1).SetEase(EaseType.Linear).OnUpdate(delegate (GTweener tweener)
            {
                string cashStr = string.Format("{0:N0}", UnityEngine.Mathf.Floor(tweener.value.x));
                self.txtMyCash.text = cashStr;
            }).OnComplete(delegate ()
            {
                string cashStr = string.Format("{0:N0}", end);
                self.txtMyCash.text = cashStr;
            });
        }

        public static void RefreshDice(this UIGamePlay self)
        {
            var dice = UserData.Instance.userInfo.dice;
            self.btnDice.title = dice.ToString();
            var bar = self.btnDice.GetChild("bar").asImage;
            // dice_prog is read as a percentage, e.g. 40 fills the bar to 0.4.
            bar.fillAmount = UserData.Instance.userInfo.dice_prog / 100.0f;
        }

        public static async ETTask TweenToDiceProg(this UIGamePlay self, int start, int end)
        {
            // The tween takes 2 seconds for each 100 points of progress: 30 to 80 is 50 / 100 * 2
            // = 1 second.
            var tweenTime = (end -start ) / 100.0f * 2;
            var bar = self.btnDice.GetChild("bar").asImage;
            GTween.To(start, end, tweenTime).SetEase(EaseType.Linear).OnUpdate(delegate (GTweener tweener)
            {
                bar.fillAmount = Mathf.Floor(tweener.value.x) / 100;
            }).OnComplete(delegate ()
            {
                bar.fillAmount = end / 100.0f;
                // A bar that ends full (end of 100 or more) is emptied; 60 to 100 fills the bar,
                // then snaps it to 0.
                if (bar.fillAmount >= 1)
                {
                    bar.fillAmount = 0;
                }
            });
            // Waiting for the tween's length lets an awaiting caller resume when the bar stops
            // moving.
            await TimerComponent.Instance.WaitAsync((long)(tweenTime * 1000));
            await ETTask.CompletedTask;
        }
        
 
        /// <summary>
        /// 显示下注面板
        /// </summary>
        /// <param name="self"></param>
        public static void ShowBetPanel(this UIGamePlay self)
        {
            // The chip list is reset and the clear and deal buttons are bound before the panel
            // appears, so each betting round starts from an empty bet.
            self.ShowBetChipsView();
            self.betPanel.visible = true;
            self.betPanel.touchable = true;
            self.txtBitTip.visible = true;
            // Set replaces the earlier handlers, so reopening the panel every round does not stack
            // clicks; each button adds its fixed chip value.
            self.betPanel.GetChild("btn1K").asButton.onClick.Set(() => { self.ClickBetChip(1000); });
            self.betPanel.GetChild("btn500").asButton.onClick.Set(() => { self.ClickBetChip(500); });
            self.betPanel.GetChild("btn100").asButton.onClick.Set(() => { self.ClickBetChip(100); });
            self.betPanel.GetChild("btn25").asButton.onClick.Set(() => { self.ClickBetChip(25); });
            self.betPanel.GetChild("btn5").asButton.onClick.Set(() => { self.ClickBetChip(5); });

            // ClickBetChip closes guide step 103 on the first chip.
            if (UserDataSystem.GetGuideId(UserData.Instance) == 103)
            {
                UIGuideHelper.ShowUIGuide();
            }
        }

        /// <summary>
        /// 选择下注筹码
        /// <param name="betChip"></param>
        /// </summary>
        private static void ClickBetChip(this UIGamePlay self, int betChip)
        {
            // While guiding, chips count only at guide step 103, where the guide closes and the
            // chip is handled as usual; at any other step the click is ignored.
            if (UserData.Instance.IsGuiding)
            {
                if (UserDataSystem.GetGuideId(UserData.Instance) == 103)
                {
                    UIGuideHelper.CloseUIGuide();
                }
                else
                {
                    return;
                }
            }
            // No cash is taken yet, so the running total plus the new chip is checked against the
            // balance. With 600 cash and chips [500], a 100 chip passes (600) and a 500 chip fails
            // (1100).
            int cash = self.betChips.Sum() + betChip;
            if (UserDataSystem.GetCash(UserData.Instance) >= cash)
            {
                self.betChips.Add(betChip);
                var item = self.chipsListView.AddItemFromPool().asCom;
                // The chip picture is picked by its value, e.g. btn_chip_25.
                item.GetChild("chip").asLoader.url = "ui://UIMainPackage/" + $"btn_chip_{betChip}";
                self.ShowBetTotalAmount(cash);
                return;
            }

            //没有钱处理1.购买 2.跳转充值
            if (self.betChips.Count == 0)
            {
                
                // Reached only when the chip can't be afforded and no chip is placed yet; if chips
                // are already on the list, the click does nothing. When IsFirstPay is true the
                // player leaves the table for the shop; otherwise the first-pay window opens.
                if (UserDataSystem.IsFirstPay(UserData.Instance))
                {
                    var scene = self.DomainScene();
                    EventSystem.Instance.Publish(scene, new ExitGameScene(){windowId = WindowId.UIShop});
               
                }
                else
                {
                    UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIFirstPay);
                }
            }
        }

        /// <summary>
        /// Charges the chip sum through BetCash. Only when that succeeds are the panels hidden and
        /// PlayerBetChip published with a copy of the chips and the split flag, which is then
        /// cleared. betChips is kept, because the Double button is priced from its sum.
        /// </summary>
        private static void EndBetChip(this UIGamePlay self)
        {
            int cash = self.betChips.Sum();
            if (UserDataSystem.BetCash(UserData.Instance, cash))
            {
                self.betAmountPanel.visible = false;
                self.betPanel.visible = false;
                self.txtBitTip.visible = false;
                SoundManageSystem.PlayClip(SoundManage.Instance, "throw_chips", 1.0f);
            
                int[] chips = self.betChips.ToArray();
            
                Scene netScene = self.DomainScene();
                EventSystem.Instance.Publish(netScene, new UIEvent.PlayerBetChip()
                {
                    chips = chips,
                    IsSplit = self.IsOpenSplitBet
                });
                self.IsOpenSplitBet = false;
            }
            
            // Guide step 104 closes whether or not the charge succeeded.
            if (UserDataSystem.GetGuideId(UserData.Instance) == 104)
            {
                UIGuideHelper.CloseUIGuide();
            }
        }

        /// <summary>
        /// 展示下注筹码
        /// </summary>
        /// <param name="self"></param>
        private static void ShowBetChipsView(this UIGamePlay self)
        {
            self.betChips.Clear();
            self.chipsListView.RemoveChildrenToPool();
            self.betAmountPanel.GetChild("btn_clear").asButton.onClick.Set(() => { self.HideBetTotalAmount(); });
            self.betAmountPanel.GetChild("btn_deal").asButton.onClick.Set(() => { self.EndBetChip(); });
        }

      
        /// <summary>
        /// 显示保险面板
        /// </summary>
        /// <param name="self"></param>
        /// <param name="num"></param>
        public static void ShowInsuredPanel(this UIGamePlay self, int num)
        {
            // YES charges num first. Only when BetCash succeeds does the panel close and BuyInsure
            // go out with num as the amount; a failed charge leaves the panel open. NO always
            // closes the panel and sends CancelBuyInsure.
            self.insuredPanel.visible = true;
            self.insuredPanel.touchable = true;
            self.showInsured.Play();
            
            self.insuredPanel.GetChild("txtTip").asTextField.text = $"INSURE BET ${num}";
            var btnBuy = self.insuredPanel.GetChild("btnBuy").asButton;
            btnBuy.title = "YES";
            btnBuy.onClick.Set(() =>
            {
                if (UserDataSystem.BetCash(UserData.Instance, num))
                {
                    // Touch goes off before the reverse transition, so a second tap during the
                    // hide cannot charge or send again.
                    self.insuredPanel.touchable = false;
                    self.showInsured.PlayReverse();
                    self.ClickPlayerActionSend(EPlayerAction.BuyInsure, num);
                }
            });
            var btnCancel = self.insuredPanel.GetChild("btnCancel").asButton;
            btnCancel.title = "NO";
            btnCancel.onClick.Set(() =>
            {
                self.insuredPanel.touchable = false;
                self.showInsured.PlayReverse();
                self.ClickPlayerActionSend(EPlayerAction.CancelBuyInsure);
            });
        }

        #region 按钮操作

        public static void HideGameBtnsPanel(this UIGamePlay self)
        {
            // Touch goes off at once so that no action fires during the hide animation; the panel
            // turns invisible only when the reverse transition ends.
            self.btnsPanel.touchable = false;
            self.showBtns.PlayReverse(delegate()
            {
                self.btnsPanel.visible = false;
            });
        }

        public static void ShowGameBtnsPanel(this UIGamePlay self, bool isUseDouble, bool isUseSplit)
        {
            // The show animation restarts when the panel is hidden, or while it is still animating
            // in or out: stopping a hide drops the callback that would hide the panel after it.
            if (!self.btnsPanel.visible || self.showBtns.playing)
            {
                self.showBtns.Stop();
                self.showBtns.Play();
            }
            self.btnsPanel.visible = true;
            self.btnsPanel.touchable = true;
            
            var btnDouble = self.btnsPanel.GetChild("btnDouble").asButton;
            // grayed only dims the button; the handler checks the captured isUseDouble flag, so a
            // click on a grayed button does nothing.
            btnDouble.grayed = !isUseDouble;
            btnDouble.onClick.Set(() =>
            {
                if (isUseDouble)
                {
                    // A double charges the whole first bet again, e.g. chips [100, 25] cost
                    // another 125, and only when the balance covers it. The buttons then stay
                    // untouchable until ShowGameBtnsPanel runs again.
                    int betChip = self.betChips.Sum();
                    if (UserDataSystem.GetCash(UserData.Instance) >= betChip)
                    {
                        UserDataSystem.BetCash(UserData.Instance, betChip);                     
                        self.btnsPanel.touchable = false;
                        self.ClickPlayerActionSend(EPlayerAction.Double);
                    }
                }
            });
            var btnSplit = self.btnsPanel.GetChild("btnSplit").asButton;
            btnSplit.grayed = !isUseSplit;
            btnSplit.onClick.Set(() =>
            {
                if (isUseSplit)
                {
                    // A split charges the current hand's bet and republishes the chip list with
                    // IsSplit set; the buttons stay touchable.
                    int betChip = CardTableSystem.GetPlayerBetChipByCurrHand(CardTable.Instance);
                    if (UserDataSystem.GetCash(UserData.Instance) >= betChip)
                    {
                        UserDataSystem.BetCash(UserData.Instance, betChip);
                        SoundManageSystem.PlayClip(SoundManage.Instance, "throw_chips", 1.0f);
                        int[] chips = self.betChips.ToArray();
            
                        Scene netScene = self.DomainScene();
                        EventSystem.Instance.Publish(netScene, new UIEvent.PlayerBetChip(){chips = chips, IsSplit = true});
                    }
                }
            });
            
            
            self.btnsPanel.GetChild("btnHit").asButton.onClick.Set(() =>
            {
                // Touch goes off until the panel is shown again, so a Hit cannot be sent twice
                // before the table answers.
                self.btnsPanel.touchable = false;
                self.ClickPlayerActionSend(EPlayerAction.Hit);
                if (UserDataSystem.GetGuideId(UserData.Instance) == 105 || UserDataSystem.GetGuideId(UserData.Instance) == 106)
                {
                    UIGuideHelper.CloseUIGuide();
                }
                
            });
            self.btnsPanel.GetChild("btnStand").asButton.onClick.Set(() =>
            {
                self.ClickPlayerActionSend(EPlayerAction.Stand);
            });
            
            if (UserDataSystem.GetGuideId(UserData.Instance) == 105 || UserDataSystem.GetGuideId(UserData.Instance) == 106)
            {
                UIGuideHelper.ShowUIGuide();
            }
        }

        /// <summary>
        /// num carries the insurance amount and stays 0 for every other action.
        /// </summary>
        private static void ClickPlayerActionSend(this UIGamePlay self, EPlayerAction action, int num = 0)
        {
            // While guiding, every action except Hit is dropped before it is published. The
            // insurance answers still go, as their panel has closed and a bought insurance is paid.
            if (UserData.Instance.IsGuiding && action != EPlayerAction.Hit && action != EPlayerAction.BuyInsure && action != EPlayerAction.CancelBuyInsure)
            {
                return;
            }
            // Stand hides the buttons at once, with no reverse transition, so nothing more can be
            // pressed.
            if (action == EPlayerAction.Stand)
            {
                //留给动画反馈
                self.btnsPanel.visible = false;
            }
          
            var netScene = self.DomainScene();
            EventSystem.Instance.Publish(netScene, new UIEvent.PlayerActionSend(){playerAction = action,insurance = num});
           
        }

       

        #endregion

      
        
        #region 下注筹码：展示、隐藏

        /// <summary>
        /// 隐藏下注总额面板
        /// </summary>
        /// <param name="self"></param>
        public static void HideBetTotalAmount(this UIGamePlay self)
        {
            // Clearing is ignored while guiding, so the guided bet can't be removed.
            if (UserData.Instance.IsGuiding)
            {
                return;
            }
            
            self.txtBitTip.visible = true;
            self.betAmountPanel.visible = false;
            self.betChips.Clear();
            self.chipsListView.RemoveChildrenToPool();
            // In a split bet, clearing goes back to the action buttons instead of the bet panel;
            // IsOpenSplitBet stays set here and is cleared only by a successful EndBetChip.
            if (self.IsOpenSplitBet)
            {
                self.betPanel.visible = false;
                self.txtBitTip.visible = false;
                self.btnsPanel.visible = true;
                self.btnsPanel.touchable = true;
            }
           
        }

        /// <summary>
        /// 展示下注总额面板
        /// </summary>
        /// <param name="self"></param>
        public static void ShowBetTotalAmount(this UIGamePlay self, int betChip)
        {
            // Shows the running total, e.g. 1125 as $1,125, in place of the tip until the bet is
            // cleared.
            self.txtBitTip.visible = false;
            self.betAmountPanel.visible = true;
            string cashStr = string.Format("${0:N0}", betChip);
            self.txtBetTotalAmount.text = cashStr;
        }

        #endregion



        /// <summary>
        /// IsPlayingDice blocks a new roll until the animation, the map move and another 100 ms
        /// have passed. Nothing happens when CastDice returns false. The dice label and bar refresh
        /// right after the cast, before the animation starts.
        /// </summary>
        public static async ETTask coRandomDice(this UIGamePlay self)
        {
            if (!self.IsPlayingDice)
            {
                if (UserDataSystem.CastDice(UserData.Instance))
                {
                    if (UserDataSystem.GetGuideId(UserData.Instance) == 108)
                    {
                        UIGuideHelper.CloseUIGuide();
                    }
                    self.RefreshDice();
                    self.IsPlayingDice = true;
                    await self.coTweenDice();
                    await TimerComponent.Instance.WaitAsync(100);
                    self.IsPlayingDice = false;
                }
            }
            await ETTask.CompletedTask;
        }

        #region 3d骰子操作

        /// <summary>
        /// Loads the dice prefab through a callback and hosts it in the touzi graph. Children 0 and
        /// 1 of the root are taken as the two dice, scaled and posed, and the root stays hidden
        /// until a roll. coTweenDice reads these fields, so it depends on this callback having run.
        /// </summary>
        private static void Load3DTouzi(this UIGamePlay self)
        {
            var holder = self.mPanel.GetChild("touzi").asGraph;
            DataMgr.LoadGameObject<GameObject>("TouZi2",(go)=>
            {
                self.diceRoot = GameObject.Instantiate(go);
                self.diceRoot.transform.localPosition = new Vector3(0, -200, -1000);
                self.objDice1 = self.diceRoot.transform.GetChild(0);
                self.objDice2 = self.diceRoot.transform.GetChild(1);
                
                self.objDice1.transform.localScale = new Vector3(200,200,200);
                self.objDice1.transform.localEulerAngles =  new Vector3(-45,65,-40);

                self.objDice2.transform.localScale = new Vector3(200,200,200);
                self.objDice2.transform.localEulerAngles =  new Vector3(-45,50,-50);
                
                var wrapper = new GoWrapper(self.diceRoot);
                holder.SetNativeObject(wrapper);
            
                self.diceRoot.SetActive(false);
            },false);
        }
        
        /// <summary>
        /// Each die plays the clip dice_roll_N for its value, and the two values summed are the map
        /// step: 3 and 4 move 7. While guiding, both dice are fixed at 6 and the map does not move;
        /// the guide is shown once the 2000 ms animation ends.
        /// </summary>
        public static async ETTask coTweenDice(this UIGamePlay self)
        {
            SoundManageSystem.PlayClip(SoundManage.Instance,"roll_dice",1.0f);
            self.diceRoot.SetActive(true);
            int rd1 = RandomGenerator.RandomNumber(1, 7);
            int rd2 = RandomGenerator.RandomNumber(1, 7);
            if (UserData.Instance.IsGuiding)
            {
                rd1 = 6;
                rd2 = 6;
            }
            self.objDice1.GetComponent<Animator>().Play("dice_roll_"+rd1);
            self.objDice2.GetComponent<Animator>().Play("dice_roll_"+rd2);
            await TimerComponent.Instance.WaitAsync(2000);
            if (UserData.Instance.IsGuiding)
            {
                UIGuideHelper.ShowUIGuide();
            }
            else
            {
                int step = rd1 + rd2;
                await self.coGotoMap(step);
            }
            
            await ETTask.CompletedTask;
        }

        /// <summary>
        /// Hides the dice, starts the small map without waiting and awaits only the big map. The
        /// big map's local node decides what follows: a nonzero item_id opens the map event window
        /// with the node as its data. Guide step 110 is shown after the move.
        /// </summary>
        public static async ETTask coGotoMap(this UIGamePlay self, int step)
        {
            self.diceRoot.SetActive(false);
            self.mMapComponent.GotoMap(step).Coroutine();
            await self.mMapBigComponent.GotoMap(step);
            var node = self.mMapBigComponent.GetMapNodeByLocal();
            if (node.item_id != 0)
            {
                var data = new ShowWindowData();
                data.data = node;
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIMapEvent, data);
            }

            if (UserDataSystem.GetGuideId(UserData.Instance) == 110)
            {
                UIGuideHelper.ShowUIGuide();
            }
            
            await ETTask.CompletedTask;
        }
        #endregion
    }
}
