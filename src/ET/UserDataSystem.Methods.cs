/*
 * Keeps the player's saved profile (cash, dice, tutorial step and puzzle atlas collection) and
 * applies every change to it. Awake sets the singleton, loads the JSON profile from PlayerPrefs or
 * builds a new one, then derives the list of uncollected pieces. Each collection is a group keyed
 * by a base id ending in 0, whose nine pieces are base+1 to base+9. Pieces move between
 * randomAtlas (droppable) and a group's collectAtlas through DropPuzzle and LostPuzzle. Cash
 * changes save the profile and publish a UI event with the before and after values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace ET
{
    [FriendOf(typeof(UserData))]
    public static class UserDataSystem
    {
        /// <summary>
        /// LoadData must run before InitRandomAtlas, which reads the collecting groups from the
        /// loaded userInfo.
        /// </summary>
        public static void Awake(this UserData self)
        {
            UserData.Instance = self;
            self.LoadData();
            self.InitRandomAtlas();
        }
        
        /// <summary>
        /// For each incomplete group, every piece id from base+1 to base+9 that is not yet
        /// collected is added. For example, base 10010 with 10011 and 10013 collected adds 10012
        /// and 10014 to 10019. Because randomAtlas lives outside userInfo it is never saved, and
        /// this is how it is restored at startup.
        /// </summary>
        private static void InitRandomAtlas(this UserData self)
        {
            //计算随机图集
            int[] keys = self.GetCollectingTask();
            foreach (var fullId in keys)
            {
                var atlasInfo = self.GetAtlasInfoById(fullId);
                if (atlasInfo != null && !atlasInfo.complete)
                {
                    for (int i = 1; i <= 9; i++)
                    {
                        int randomId = fullId + i;
                        if (!atlasInfo.collectAtlas.Contains(randomId))
                        {
                            self.randomAtlas.Add(randomId);
                        }
                    }
                }
            }
        }

        public static void Destroy(this UserData self)
        {
            // Writes the profile on destroy, so changes not yet saved, such as dice spent by
            // CastDice, reach PlayerPrefs.
            self.SaveData();
        }
        /// <summary>
        /// 获得当前引导id,如果guide_id==0，就开始引导
        /// </summary>
        /// <param name="self"></param>
        public static int GetGuideId(this UserData self)
        {
            // A zero step means the tutorial has not started, so it begins at step 101 and marks
            // the player as guiding. LoadData also resets any unfinished step to zero. This change
            // is not saved here.
            if (self.userInfo.guide_id == 0)
            {
                self.IsGuiding = true;
                self.userInfo.guide_id = 101;
            }
            return self.userInfo.guide_id;
        }

        /// <summary>
        /// 下一步引导
        /// </summary>
        /// <param name="self"></param>
        public static void NextStepGuideId(this UserData self)
        {
            // The step is advanced first and the checks below react to the new value; for example,
            // moving from 102 to 103 opens the bet panel.
            self.userInfo.guide_id++;
            if (self.userInfo.guide_id == 103)
            {
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.ShowBetPanel());
            }
            if (self.userInfo.guide_id == 104 || self.userInfo.guide_id == 107 || self.userInfo.guide_id == 108)
            {
                UIGuideHelper.ShowUIGuide();
            }
            if (self.userInfo.guide_id == 110)
            {
                // Moves the gameplay window to map node 12 only when the lookup returns a window.
                var uiGamePlay = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
                if (uiGamePlay != null)
                {
                    UIGamePlaySystem.coGotoMap(uiGamePlay.GetComponent<UIGamePlay>(), 12).Coroutine();
                }
            }
            if (self.userInfo.guide_id == 111)
            {
                var mapNode = DataMgr.tables.TbMapNode.Get(13);
                ShowWindowData pms = new ShowWindowData();
                pms.data = mapNode;
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIMapEvent, pms);
                //Rating
                AppRatingComponent.Instance.RateAndReview();
            }
            if (self.userInfo.guide_id == 112)
            {
                Scene zoneScene = SceneHelper.DomainScene(self);
                EventSystem.Instance.Publish(zoneScene, new EventCMD.ExitGameScene());
                // Grants all nine pieces of group 10010 (10011 to 10019). DropPuzzle accepts only
                // those still in randomAtlas, and collecting all nine marks the group complete.
                for (int i = 0; i < 9; i++)
                {
                    int t_id = 10011 + i;
                    self.DropPuzzle(t_id);
                }
            }
            if (self.userInfo.guide_id == 113 || self.userInfo.guide_id == 114)
            {
                UIGuideHelper.ShowUIGuide();
            }
            if (self.userInfo.guide_id == 115)
            {
                UIManageSystem.CloseAllShowUI(UIManage.Instance);
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIHall);
                UIGuideHelper.ShowUIGuide();
            }
            // Step 116 ends the tutorial and is saved, and it is the only step LoadData keeps on
            // the next start.
            if (self.userInfo.guide_id == 116)
            {
                self.IsGuiding = false;
                self.SaveData();
            }
        }

        #region Cash
        public static int GetCash(this UserData self)
        {
            return self.userInfo.cash;
        }

        /// <summary>
        /// Deducts only when the balance covers the bet; otherwise nothing changes, no event is
        /// sent and false is returned.
        /// </summary>
        public static bool BetCash(this UserData self, int betNum)
        {
            if (self.userInfo.cash >= betNum)
            {
                var start = self.userInfo.cash;
                self.userInfo.cash -= betNum;
                var end = self.userInfo.cash;
                self.SendEventCashChange(start, end);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已经首购，一次性的
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static bool IsFirstPay(this UserData self)
        {
            return self.userInfo.first_pay;
        }

        /// <summary>
        /// Adds coins and dice through the regular shop paths, then sets the one-time first
        /// purchase flag and saves.
        /// </summary>
        public static void ShopBuyFirst(this UserData self, int coin, int dice)
        {
            self.ShopBuyCoin(coin);
            self.ShopBuyDice(dice);
            self.userInfo.first_pay = true;
            self.SaveData();
            UIRewardHelper.ShowUIReward(coin, dice);
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.FirstPaySuccess());
        }

        public static void ShopBuyCoin(this UserData self, int num)
        {
            UIRewardHelper.ShowUIReward(num, 0);
            var start = self.userInfo.cash;
            self.userInfo.cash += num;
            var end = self.userInfo.cash;
            self.SendEventCashChange(start, end);
        }

        /// <summary>
        /// Unlike cash changes, dice changes are not saved here; they are written by the next
        /// SaveData call, such as on Destroy.
        /// </summary>
        public static void ShopBuyDice(this UserData self, int num)
        {
            UIRewardHelper.ShowUIReward(0, num);
            var start = self.userInfo.dice;
            self.userInfo.dice += num;
            var end = self.userInfo.dice;
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.RefreshUITopDiceChange() { Start = start, End = end });
        }
        
        public static void MapEventChangeCoin(this UserData self, int num)
        {
            var start = self.userInfo.cash;
            self.userInfo.cash += num;
            // Loss events cannot push the balance below zero: cash 50 with num -80 ends at 0, and
            // the event reports 50 to 0.
            if (self.userInfo.cash < 0)
            {
                self.userInfo.cash = 0;
            }
            var end = self.userInfo.cash;
            self.SendEventCashChange(start, end);
        }
        
        /// <summary>
        /// Saves before publishing, so the profile in PlayerPrefs already matches End when the UI
        /// event goes out.
        /// </summary>
        private static void SendEventCashChange(this UserData self, int start, int end)
        {
            self.SaveData();
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.RefreshCashChange() { Start = start, End = end });
        }

        public static void ShopCoinBuyDice(this UserData self, ShopConfig cfg)
        {
            // The price is truncated to int, and dice are granted only if the coins were actually
            // deducted.
            if (self.BetCash((int)cfg.price_num))
            {
                self.ShopBuyDice(cfg.product_num);
            }
        }
        #endregion
        #region Dice
        /// <summary>
        /// Only publishes the progress amount; dice_prog in userInfo is not changed here.
        /// </summary>
        public static void AddDiceProgress(this UserData self, int addProg)
        {
            EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.RefreshDiceProgressChange() { num = addProg });
        }
        /// <summary>
        /// 下注失败，退回
        /// </summary>
        /// <param name="self"></param>
        /// <param name="betNum"></param>
        public static void PushCash(this UserData self, int betNum)
        {
            var start = self.userInfo.cash;
            self.userInfo.cash += betNum;
            var end = self.userInfo.cash;
            self.SendEventCashChange(start, end);
        }

        /// <summary>
        /// 赢的筹码
        /// </summary>
        public static void WinCash(this UserData self, int betNum, bool isBlackJack)
        {
            // A bet of 100 pays 100, with dice progress 10 raised to the floor of 20. A blackjack
            // pays (int)(100*1.5)=150, with progress 15+100=115. In both cases the stake is
            // returned too, so cash rises by 200 or 250. A zero bet adds no progress.
            int winNum = betNum;
            if (isBlackJack)
            {
                winNum = (int)(betNum * 1.5);
            }
            if (winNum > 0)
            {
                int dropAdd = winNum / 10;
                if (isBlackJack) dropAdd += 100;
                if (dropAdd < 20) dropAdd = 20;
                self.AddDiceProgress(dropAdd);
            }
            var start = self.userInfo.cash;
            //赢的，要把之前下的盘子也返回
            self.userInfo.cash += betNum;
            //然后再加上奖励
            self.userInfo.cash += winNum;
            var end = self.userInfo.cash;
            self.SendEventCashChange(start, end);
        }
        public static bool CastDice(this UserData self)
        {
            //引导阶段，无限骰子
            if (UserData.Instance.IsGuiding)
            {
                return self.userInfo.guide_id == 108;
            }
            if (self.userInfo.dice >= 1)
            {
                self.userInfo.dice--;
                return true;
            }
            return false;
        }
        #endregion

        #region Atlas
        public static int DropRandomAtlas(this UserData self)
        {
            // Picks an index with RandomGenerator over the droppable pieces; 0 means nothing is
            // left to drop.
            if (self.randomAtlas.Count > 0)
            {
                var randomIndex = RandomGenerator.RandomNumber(0, self.randomAtlas.Count);
                return self.randomAtlas[randomIndex];
            }
            return 0;
        }
        public static void DropPuzzle(this UserData self, int id)
        {
            // Integer division drops the last digit to find the group, e.g. 10013 becomes 10010.
            int fullId = id / 10 * 10;
            if (self.userInfo.collectingTask.ContainsKey(fullId))
            {
                AtlasInfo atlasInfo = self.userInfo.collectingTask[fullId];
                // A piece is accepted once only, and only while it is still droppable, so
                // duplicates are ignored without an error.
                if (!atlasInfo.collectAtlas.Contains(id) && self.randomAtlas.Contains(id))
                {
                    atlasInfo.collectAtlas.Add(id);
                    // Nine is the full count of a group (base+1 to base+9). Completion records the
                    // base id in collectFull, which SetHallAtlasId and NextGroupCollectingAtlas
                    // check.
                    if (atlasInfo.collectAtlas.Count == 9)
                    {
                        atlasInfo.complete = true;
                        self.userInfo.collectFull.Add(fullId);
                    }
                    self.randomAtlas.Remove(id);
                    self.SaveData();
                }
                return;
            }
            // Reached only for ids whose group is not being collected.
            Log.Error("DropPuzzle:" + id);
        }
        
        /// <summary>
        /// 获得当前已经有的Atlas配置表id
        /// </summary>
        public static int LostRandomAtlas(this UserData self)
        {
            List<int> puzzles = new List<int>();
            // Only pieces of incomplete groups can be lost, so finished atlases stay whole;
            // returns 0 when none are held.
            foreach (var atlasInfo in self.userInfo.collectingTask.Values)
            {
                if (!atlasInfo.complete)
                {
                    puzzles.AddRange(atlasInfo.collectAtlas);
                }
            }
            if (puzzles.Count > 0)
            {
                var randomIndex = RandomGenerator.RandomNumber(0, puzzles.Count);
                return puzzles[randomIndex];
            }
            return 0;
        }

        public static bool LostPuzzle(this UserData self, int id)
        {
            int fullId = id / 10 * 10;
            if (self.userInfo.collectingTask.ContainsKey(fullId))
            {
                if (self.userInfo.collectingTask[fullId].collectAtlas.Contains(id))
                {
                    // The lost piece goes back to randomAtlas so it can be dropped again later.
                    self.randomAtlas.Add(id);
                    self.userInfo.collectingTask[fullId].collectAtlas.Remove(id);
                    self.SaveData();
                    return true;
                }
            }
            else
            {
                Log.Error("LostPuzzle:" + id);
            }
            // False covers both an uncollected piece and an unknown group; only the latter logs an
            // error.
            return false;
        }

        /// <summary>
        /// Counts collected pieces in the current groups only; groups cleared by
        /// NextGroupCollectingAtlas no longer count.
        /// </summary>
        public static int GetCollectTotalNum(this UserData self)
        {
            int i = 0;
            foreach (var atlasInfo in self.userInfo.collectingTask.Values)
            {
                i += atlasInfo.collectAtlas.Count;
            }
            return i;
        }

        /// <summary>
        /// 这个id是配置表的id
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool IsCollectFullById(this UserData self, int id)
        {
            return self.userInfo.collectFull.Contains(id);
        }

        public static int[] GetCollectingTask(this UserData self)
        {
            return self.userInfo.collectingTask.Keys.ToArray();
        }

        public static AtlasInfo GetAtlasInfoById(this UserData self, int fullid)
        {
            if (self.userInfo.collectingTask.ContainsKey(fullid))
            {
                return self.userInfo.collectingTask[fullid];
            }
            return null;
        }
        #endregion
        

        private static void LoadData(this UserData self)
        {
            var str = PlayerPrefs.GetString(UserData.PlayerPrefsName, "");
            if (str != "")
            {
                self.userInfo = JsonConvert.DeserializeObject<UserInfo>(str);
                // Any saved step other than the finished value 116 is reset to zero, so an
                // unfinished tutorial restarts from step 101 through GetGuideId.
                if (self.userInfo.guide_id != 116)
                {
                    self.userInfo.guide_id = 0;//新的版本更新引导，设置为0
                }
            }
            else
            {
                // A new profile starts with 2000 cash, one die, the guest name and the three
                // groups 10010, 10020 and 10030, and is saved at once.
                UserInfo userInfo = new UserInfo();
                userInfo.cash = 2000;
                userInfo.dice = 1;
                userInfo.dice_prog = 0;
                userInfo.hall_atlas_id = 0;
                userInfo.guide_id = 0;
                userInfo.userName = "Guest";
                AtlasInfo atlasInfo = new AtlasInfo();
                atlasInfo.id = 10010;
                AtlasInfo atlasInfo2 = new AtlasInfo();
                atlasInfo2.id = 10020;
                AtlasInfo atlasInfo3 = new AtlasInfo();
                atlasInfo3.id = 10030;
                userInfo.collectingTask.Add(10010, atlasInfo);
                userInfo.collectingTask.Add(10020, atlasInfo2);
                userInfo.collectingTask.Add(10030, atlasInfo3);
                self.userInfo = userInfo;
                self.SaveData();
            }
        }
        public static int GetHallAtlasId(this UserData self)
        {
            return self.userInfo.hall_atlas_id;
        }
        public static void SetHallAtlasId(this UserData self, int id)
        {
            // Only completed atlases can be chosen for the hall display; other ids are ignored.
            if (self.IsCollectFullById(id))
            {
                self.userInfo.hall_atlas_id = id;
                self.SaveData();
            }
        }

        public static void NextGroupCollectingAtlas(this UserData self)
        {
            //如果三个组件都满了，换一组
            int fullCnt = 0;
            // Counts how many current groups are complete; the switch needs exactly three, so a
            // set with fewer than three groups never advances.
            foreach (var fullId in UserData.Instance.GetCollectingTask())
            {
                if (self.IsCollectFullById(fullId)) fullCnt++;
            }
            if (fullCnt == 3)
            {
                self.userInfo.collectingTask.Clear();
                // collectFull is non-empty here, since three completed ids were found in it. The
                // next set continues above the highest completed base, e.g. max 10030 gives 10040,
                // 10050 and 10060.
                int max = self.userInfo.collectFull.Max();
                AtlasInfo atlasInfo = new AtlasInfo();
                atlasInfo.id = max + 10;
                AtlasInfo atlasInfo2 = new AtlasInfo();
                atlasInfo2.id = max + 20;
                AtlasInfo atlasInfo3 = new AtlasInfo();
                atlasInfo3.id = max + 30;
                // Only ids present in the puzzle config are added, so near the end of the table
                // the new set may hold fewer than three groups.
                if (DataMgr.tables.TbPuzzleConfig.DataMap.ContainsKey(atlasInfo.id))
                {
                    self.userInfo.collectingTask.Add(atlasInfo.id, atlasInfo);
                }
                if (DataMgr.tables.TbPuzzleConfig.DataMap.ContainsKey(atlasInfo2.id))
                {
                    self.userInfo.collectingTask.Add(atlasInfo2.id, atlasInfo2);
                }
                if (DataMgr.tables.TbPuzzleConfig.DataMap.ContainsKey(atlasInfo3.id))
                {
                    self.userInfo.collectingTask.Add(atlasInfo3.id, atlasInfo3);
                }

                self.SaveData();
                // Runs after the new groups exist, so each of their nine pieces becomes droppable.
                self.InitRandomAtlas();
                EventSystem.Instance.Publish(SceneHelper.DomainScene(self), new UIEvent.ChangePuzzleComponent());
            }
        }

        /// <summary>
        /// Serializes only userInfo to JSON under one PlayerPrefs key; randomAtlas and IsGuiding
        /// are not stored.
        /// </summary>
        private static void SaveData(this UserData self)
        {
            var str = JsonConvert.SerializeObject(self.userInfo);
            PlayerPrefs.SetString(UserData.PlayerPrefsName, str);
            PlayerPrefs.Save();
        }
    }
}
