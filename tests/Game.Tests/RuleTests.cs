// The rules and branches the game rests on: hands, the dealer, settlement, chips, cash, dice, pieces, the guide,
// the profile, purchases, sound, tables and the library pieces. Table cases order the shoe, then play by taps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ET;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Cases read GameRun.Info for the live profile and GameRun.SavedProfile for the saved copy.
    /// Where both are asserted, the change must be saved as soon as it happens.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Finds a card object by sprite name such as "heartsA". First throws when no card has that
        /// name, which fails the test.
        /// </summary>
        static Card TakeCard(string name) => DeckComponent.Instance.cardComp.mCards.First(c => c.objCard.name == name);

        /// <summary>
        /// A grayed button is how the table shows an action is not offered.
        /// </summary>
        static bool Grayed(string button) => GameRun.Find("UIGamePlay/btnsPanel/" + button).grayed;

        /// <summary>
        /// A+6 = 17 with the ace as 11, so the player sees 7/17. A+A+9 counts one ace as 11 and one
        /// as 1 for 21, shown as 11/21. A+6+K would be 27, so the ace drops to 1 for 17. K+Q+5 = 25
        /// has no ace to lower. A+K shows a single 21. The dealer's soft 17 shows one number.
        /// </summary>
        [Theory]
        [InlineData("player", "heartsA,hearts6", 17, "7/17")]
        [InlineData("player", "heartsA,spadesA,hearts9", 21, "11/21")]
        [InlineData("player", "heartsA,hearts6,heartsK", 17, "17")]
        [InlineData("player", "heartsK,heartsQ,hearts5", 25, "25")]
        [InlineData("player", "heartsA,heartsK", 21, "21")]
        [InlineData("dealer", "heartsA,hearts6", 17, "17")]
        public void Hand_total_counts_aces_high_until_over_21_and_shows_min_over_max_only_on_a_soft_player_hand(
            string who, string cards, int total, string text)
        {
            // Cards go straight into the hands without a bet or a deal, so only the count and the
            // label are exercised.
            GameRun.EnterTable(GameRun.Finished(1000));
            Player player = who == "player" ? CardTable.Instance.mPlayer : CardTable.Instance.mMaster;
            foreach (string name in cards.Split(','))
            {
                player.AddCard(TakeCard(name));
            }
            player.ShowTotalValue();
            Assert.Equal(total, player.handComp.TotalValue());
            Assert.Equal(text, player.handComp.txtScore.text);
        }

        /// <summary>
        /// Cards are dealt player, dealer, player, dealer, then drawn, and the bet is 100. So
        /// "A,10,K,7" gives the player A+K and the dealer 10+7: 1000 + 150. "A,10,5,7,5" hits A+5
        /// to 21 against 17. The insurance row: 1000 - 100 - 50 + 100 = 950.
        /// </summary>
        [Theory]
        [InlineData("A,10,K,7", "", 1150)]          // blackjack stands itself: 3:2
        [InlineData("A,10,K,A", "", 1000)]          // both blackjack, the dealer's with a ten up: push
        [InlineData("A,10,5,7,5", "hit", 1100)]     // 21 on three cards: 1:1 only
        [InlineData("10,10,8,8", "stand", 1000)]    // push: the bet comes back
        [InlineData("10,10,7,9", "stand", 900)]     // 17 loses to 19
        [InlineData("10,A,9,K", "insure", 950)]     // lose 100, insurance 50 pays 100
        public void Settlement_pays_by_the_outcome(string cards, string action, int cashAfter)
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal(cards.Split(','));
            if (action == "stand") GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            if (action == "hit") GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            if (action == "insure") GameRun.Tap("UIGamePlay/insuredPanel/btnBuy");
            // 4 s covers the dealer's play and the payout before the cash is read.
            GameRun.Wait(4f);
            Assert.Equal(cashAfter, GameRun.Info.cash);
            Assert.Equal(cashAfter, GameRun.SavedProfile.cash);
        }

        [Fact]
        public void Split_aces_make_21_but_never_blackjack_and_each_hand_wins_1_to_1()
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            // Player A, A; dealer 9, 7; the split hand draws K, the main hand Q; the dealer then draws 2.
            GameRun.BetAndDeal("A", "9", "A", "7", "K", "Q", "2");
            // Splitting takes a second 100, so the stake is 200. Each ace draws a ten-card for 21,
            // but a split 21 is not a blackjack and pays no 3:2.
            GameRun.Tap("UIGamePlay/btnsPanel/btnSplit");
            GameRun.Wait(3.5f);
            Player player = CardTable.Instance.mPlayer;
            Assert.Equal(21, player.splitComp.TotalValue());
            Assert.Equal(21, player.handComp.TotalValue());
            Assert.False(player.splitComp.IsBlackJack());
            Assert.False(player.handComp.IsBlackJack());
            GameRun.Wait(8f);
            // Both hands beat the dealer's 9 + 7 + 2 = 18 at 1:1, each returning 200: 800 + 400 =
            // 1200.
            Assert.Equal(1000 - 200 + 400, GameRun.Info.cash);
        }

        /// <summary>
        /// The player holds 10+9 and stands. Row 1: the dealer's 10+7 stands. Row 2: 6+A is a soft
        /// 17 and stands. Row 3: 2+3 draws 4, 5 and 3 to reach 17 on five cards, and the trailing 9
        /// is never drawn.
        /// </summary>
        [Theory]
        [InlineData("10,10,9,7,2", 2, 17)]
        [InlineData("10,6,9,A,2", 2, 17)]          // soft 17 stands too
        [InlineData("10,2,9,3,4,5,3,9", 5, 17)]
        public void Dealer_draws_below_17_and_stands_on_17_or_more(string cards, int dealerCards, int dealerTotal)
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal(cards.Split(','));
            GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            // The player stands on 19 at once, so every card after the first four goes to the
            // dealer.
            GameRun.Wait(3f);
            Hand dealer = CardTable.Instance.mMaster.handComp;
            Assert.Equal(dealerCards, dealer.Count());
            Assert.Equal(dealerTotal, dealer.TotalValue());
        }

        [Fact]
        public void Split_is_offered_only_on_a_pair_and_only_on_the_main_hand()
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal("8", "10", "9", "7");
            // 8 and 9 are no pair, so split is grayed. A tap then creates no split hand and takes
            // no cash.
            Assert.True(Grayed("btnSplit"));
            int cash = GameRun.Info.cash;
            GameRun.Tap("UIGamePlay/btnsPanel/btnSplit");
            Assert.Null(CardTable.Instance.mPlayer.splitComp);
            Assert.Equal(cash, GameRun.Info.cash);

            GameRun.EnterTable(GameRun.Finished(1000));
            // The split hand draws another 8: a pair again, but on the split hand.
            GameRun.BetAndDeal("8", "10", "8", "7", "8", "2");
            Assert.False(Grayed("btnSplit"));
            GameRun.Tap("UIGamePlay/btnsPanel/btnSplit");
            GameRun.Wait(3f);
            Hand split = CardTable.Instance.mPlayer.splitComp;
            Assert.Equal(new[] { 8, 8 }, split.Cards.Select(c => c.value));
            // After one split the split hand holds 8,8, yet split stays grayed, so a round allows
            // one split only.
            Assert.True(Grayed("btnSplit"));
        }

        [Fact]
        public void Double_is_offered_only_on_two_cards()
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal("5", "10", "4", "7", "2");
            // 5+4 = 9 on two cards may double. After a hit makes three cards, a double tap takes
            // no stake and draws no card, leaving 3 cards.
            Assert.False(Grayed("btnDouble"));
            GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            GameRun.Wait(1f);
            Assert.True(Grayed("btnDouble"));
            int cash = GameRun.Info.cash;
            GameRun.Tap("UIGamePlay/btnsPanel/btnDouble");
            GameRun.Wait(1.5f);
            Assert.Equal(cash, GameRun.Info.cash);
            Assert.Equal(3, CardTable.Instance.mPlayer.handComp.Count());
        }

        [Fact]
        public void Buttons_shown_while_they_hide_stay_shown()
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal("10", "10", "6", "7");
            UIGamePlay gamePlay = GameRun.Window<UIGamePlay>(WindowId.UIGamePlay);
            // The hide starts and the show follows at once. A second later the panel must still be
            // visible, so the end of the hide may not undo the show.
            gamePlay.HideGameBtnsPanel();
            gamePlay.ShowGameBtnsPanel(true, false);
            GameRun.Wait(1f);
            Assert.True(GameRun.Visible("UIGamePlay/btnsPanel"));
        }

        [Theory]
        [InlineData(1000, "Chip1000")]  // its own prefab
        [InlineData(300, "Chip100")]    // the largest one below
        [InlineData(3, "Chip5")]        // below every chip: the smallest
        public void A_chip_takes_its_own_prefab_or_the_largest_one_below_it(int amount, string prefab)
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            foreach (int denomination in new[] { 5, 25, 100, 500, 1000 })
            {
                // Marks each chip prefab with a sprite of its own name, so its clones tell which one was used.
                GameObject chip = DataMgr.LoadGameObject<GameObject>("Chip" + denomination);
                chip.GetComponent<SpriteRenderer>().sprite = DataMgr.LoadGameObject<Sprite>("Chip" + denomination);
            }
            // 300 has no prefab of its own, so the largest denomination at or below it is used. 3
            // is below every one, so 5 is used.
            CardTable.Instance.mPlayer.handComp.BitChipAdd(amount);
            Transform chipRoot = CardTable.Instance.chipRoot;
            // The newest chip is the last child of chipRoot.
            GameObject placed = chipRoot.GetChild(chipRoot.childCount - 1).gameObject;
            Assert.Equal(prefab, placed.GetComponent<SpriteRenderer>().sprite.name);
            // The hand records the amount bet, not the chip denomination: 300 stays 300.
            Assert.Equal(new[] { amount }, CardTable.Instance.mPlayer.handComp.GetChips());
        }

        [Theory]
        [InlineData(100, 100, true, 0)]
        [InlineData(100, 101, false, 100)]
        public void A_bet_is_taken_only_when_the_cash_covers_it(int cash, int bet, bool taken, int cashAfter)
        {
            GameRun.Start(GameRun.Finished(cash));
            // BetCash takes the bet only when cash covers it: 100 against 100 leaves 0. 101 is
            // refused, and the cash stays 100 both live and saved.
            Assert.Equal(taken, UserDataSystem.BetCash(UserData.Instance, bet));
            Assert.Equal(cashAfter, GameRun.Info.cash);
            Assert.Equal(cashAfter, GameRun.SavedProfile.cash);
        }

        /// <summary>
        /// The rows imply a bar of 100: 60 + 40 gives 1 die and 0 left, 60 + 39 stays at 99, and 50
        /// + 200 = 250 gives 2 dice with 50 left.
        /// </summary>
        [Theory]
        [InlineData(60, 40, 1, 0)]
        [InlineData(60, 39, 0, 99)]
        [InlineData(50, 200, 2, 50)]
        public void Dice_progress_past_a_full_bar_gives_a_die_per_bar(int progress, int added, int diceGained, int progressAfter)
        {
            GameRun.EnterTable(GameRun.Finished());
            GameRun.Info.dice_prog = progress;
            UserDataSystem.AddDiceProgress(UserData.Instance, added);
            // 7 s lets the bar's animation finish before the dice count and the dice button title
            // are read.
            GameRun.Wait(7f);
            Assert.Equal(1 + diceGained, GameRun.Info.dice);
            Assert.Equal(progressAfter, GameRun.Info.dice_prog);
            Assert.Equal((1 + diceGained).ToString(), ((FairyGUI.GButton)GameRun.Find("UIGamePlay/btnDice")).title);
        }

        [Theory]
        [InlineData(0, 0)]     // no die left
        [InlineData(5, 107)]   // during the tutorial only step 108 rolls
        public void Casting_a_die_is_refused_without_one_to_spend(int dice, int guideStep)
        {
            // Each refused case must spend no die, leave the map node where it was, and open no
            // event or guide window.
            GameRun.EnterTable(GameRun.Finished(dice: dice));
            if (guideStep != 0)
            {
                UserData.Instance.IsGuiding = true;
                GameRun.Info.guide_id = guideStep;
            }
            int node = GameRun.Window<UIGamePlay>(WindowId.UIGamePlay).mMapBigComponent.localMapId;
            GameRun.Tap("UIGamePlay/btnDice");
            GameRun.Wait(4f);
            Assert.Equal(dice, GameRun.Info.dice);
            Assert.Equal(node, GameRun.Window<UIGamePlay>(WindowId.UIGamePlay).mMapBigComponent.localMapId);
            Assert.False(GameRun.IsOpen(WindowId.UIMapEvent));
            Assert.False(GameRun.IsOpen(WindowId.UIGuide));
        }

        [Fact]
        public void A_piece_counts_once_and_nine_finish_the_atlas()
        {
            GameRun.Start(GameRun.Finished());
            UserData data = UserData.Instance;
            // A repeated drop of the same piece is stored once.
            data.DropPuzzle(10011);
            data.DropPuzzle(10011);
            Assert.Equal(new[] { 10011 }, GameRun.Info.collectingTask[10010].collectAtlas);
            Assert.Equal(new[] { 10011 }, GameRun.SavedProfile.collectingTask[10010].collectAtlas);
            for (int id = 10012; id <= 10019; id++)
            {
                data.DropPuzzle(id);
            }
            Assert.True(GameRun.Info.collectingTask[10010].complete);
            Assert.Equal(new[] { 10010 }, GameRun.Info.collectFull);
            // Nine pieces complete 10010 and take all its ids out of the pool. id / 10 * 10 maps a
            // piece to its atlas, e.g. 10015 to 10010.
            Assert.DoesNotContain(data.randomAtlas, id => id / 10 * 10 == 10010);
            // Pieces of a finished atlas are never lost.
            Assert.Equal(0, data.LostRandomAtlas());
        }

        [Fact]
        public void A_lost_piece_goes_back_to_the_pool_and_only_held_pieces_are_lost()
        {
            GameRun.Start(GameRun.Finished());
            UserData data = UserData.Instance;
            data.DropPuzzle(10021);
            Assert.DoesNotContain(10021, data.randomAtlas);
            // 10021 is the only held piece of an unfinished atlas, so it is the one
            // LostRandomAtlas picks.
            Assert.Equal(10021, data.LostRandomAtlas());
            Assert.True(data.LostPuzzle(10021));
            // LostPuzzle returns true once, then false because the piece is gone. The piece goes
            // back to the pool, and the saved atlas is empty again.
            Assert.False(data.LostPuzzle(10021));
            Assert.Contains(10021, data.randomAtlas);
            Assert.Empty(GameRun.SavedProfile.collectingTask[10020].collectAtlas);
            Assert.Equal(0, data.LostRandomAtlas());
        }

        [Fact]
        public void Two_finished_atlases_do_not_bring_the_next_group()
        {
            UserInfo profile = GameRun.Finished();
            foreach (int atlas in new[] { 10010, 10020 })
            {
                profile.collectingTask[atlas].collectAtlas.AddRange(Enumerable.Range(atlas + 1, 9));
                profile.collectingTask[atlas].complete = true;
                profile.collectFull.Add(atlas);
            }
            GameRun.Start(profile);
            // With one atlas of the three unfinished, the group stays 10010 to 10030. The pool
            // holds only 10030's nine unheld pieces.
            UserData.Instance.NextGroupCollectingAtlas();
            var group = new[] { 10010, 10020, 10030 };
            Assert.Equal(group, GameRun.Info.collectingTask.Keys.OrderBy(k => k));
            Assert.Equal(group, GameRun.SavedProfile.collectingTask.Keys.OrderBy(k => k));
            Assert.Equal(9, UserData.Instance.randomAtlas.Count);
        }

        [Theory]
        [InlineData(103, true)]
        [InlineData(104, false)]
        [InlineData(105, false)]
        public void While_guiding_the_table_takes_a_chip_only_at_step_103(int step, bool taken)
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            UserData.Instance.IsGuiding = true;
            GameRun.Info.guide_id = step;
            GameRun.Tap("UIGamePlay/betPanel/btn100");
            // A chip tap opens the bet amount panel at step 103 only.
            Assert.Equal(taken, GameRun.Find("UIGamePlay/betAmountPanel").visible);
        }

        [Fact]
        public void While_guiding_the_table_drops_a_stand_but_takes_an_insurance()
        {
            GameRun.EnterTable(GameRun.Finished(1000));
            GameRun.BetAndDeal("10", "10", "9", "6", "2");
            UserData.Instance.IsGuiding = true;
            GameRun.Info.guide_id = 106;
            // At guide step 106 the stand tap is ignored. The dealer keeps 10+6 instead of
            // drawing, and 900 is just the 100 bet taken at the deal, with no settlement.
            GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            GameRun.Wait(4f);
            Assert.Equal(2, CardTable.Instance.mMaster.handComp.Count());
            Assert.Equal(900, GameRun.Info.cash);

            // An insurance bought while guiding is paid and still placed.
            GameRun.EnterTable(GameRun.Finished(1000));
            // The dealer's ace up brings the insurance offer.
            GameRun.BetAndDeal("10", "A", "9", "7");
            UserData.Instance.IsGuiding = true;
            GameRun.Tap("UIGamePlay/insuredPanel/btnBuy");
            GameRun.Wait(1.5f);
            // 1000 - 100 bet - 50 insurance = 850, and the hand holds a 50 insurance chip.
            Assert.Equal(850, GameRun.Info.cash);
            Assert.Equal(50, CardTable.Instance.mPlayer.handComp.BitInsureChip);
        }

        /// <summary>A behaviour whose Awake, run before the entrance's own, reads the entrance singleton.</summary>
        class ReadsEntranceOnAwake : MonoBehaviour
        {
            /// <summary>
            /// Fails the test from inside Awake if the singleton is still null when it is read.
            /// </summary>
            void Awake() => Assert.NotNull(GameEntrance.Instance);
        }

        [Fact]
        public void An_entrance_read_before_its_own_Awake_stays_the_singleton()
        {
            Engine.Quit();
            Engine.Reset();
            // Quit and Reset clear the engine, and isInit false lets a new entrance set itself up.
            GameEntrance.isInit = false;
            var go = new GameObject("GameEntrance");
            // Built inactive so both components exist before either Awake runs; activating the
            // object runs them.
            go.SetActive(false);
            go.AddComponent<ReadsEntranceOnAwake>();
            GameEntrance entrance = go.AddComponent<GameEntrance>();
            go.SetActive(true);
            Engine.Run(1f);
            // Unity's != null is false for a destroyed component. So the entrance must survive its
            // own Awake and still be the instance.
            Assert.True(entrance != null);
            Assert.Same(entrance, GameEntrance.Instance);
        }

        [Fact]
        public void A_saved_profile_is_read_back_and_an_unfinished_guide_restarts()
        {
            UserInfo profile = GameRun.Finished(4321);
            profile.guide_id = 110;
            profile.dice = 7;
            profile.first_pay = true;
            profile.collectingTask[10020].collectAtlas.Add(10024);
            GameRun.Start(profile);
            // An unfinished guide at 110 loads as 0, while cash, dice, first_pay and held pieces
            // load as saved.
            Assert.Equal(0, GameRun.Info.guide_id);
            Assert.Equal(4321, GameRun.Info.cash);
            Assert.Equal(7, GameRun.Info.dice);
            Assert.True(GameRun.Info.first_pay);
            // Held piece 10024 stays out of the pool, while 10025 of the same atlas is in it.
            Assert.DoesNotContain(10024, UserData.Instance.randomAtlas);
            Assert.Contains(10025, UserData.Instance.randomAtlas);
        }

        [Theory]
        [InlineData(RuntimePlatform.WindowsPlayer, 0)]  // paid, but grants only on a phone
        [InlineData(RuntimePlatform.Android, 5000)]     // a paid coin pack grants its coins
        public void A_paid_coin_pack_grants_its_coins_only_on_a_phone(RuntimePlatform platform, int cashGained)
        {
            GameRun.EnterHall(GameRun.Finished(1000));
            UnityEngine.Purchasing.UnityPurchasing.TestPurchasesPaid = true;
            Application.platform = platform;
            // The store pays in both rows, but coins are granted only on Android.
            IAPComponent.Instance.PurchaseButtonClick("shopid_20001");
            GameRun.Wait(1f);
            Assert.Equal(1000 + cashGained, GameRun.Info.cash);
            // The pack grants no dice and leaves first_pay false. The waiting window and the
            // in-progress flag clear on both platforms.
            Assert.Equal(1, GameRun.Info.dice);
            Assert.False(GameRun.SavedProfile.first_pay);
            Assert.Equal(cashGained > 0, GameRun.IsOpen(WindowId.UIReward));
            Assert.False(GameRun.IsOpen(WindowId.UIWaiting));
            Assert.False(IAPComponent.Instance.m_PurchaseInProgress);
        }

        [Theory]
        [InlineData("tbmapnode", "{\"id\": \"1\"}")]
        [InlineData("tbpuzzleconfig", "{\"id\": 1, \"name\": 2}")]
        [InlineData("tbshopconfig", "{\"id\": 1, \"product_type\": \"coin\"}")]
        [InlineData("tbguideconfig", "7")]
        public void A_table_row_of_the_wrong_type_is_refused(string table, string badRow)
        {
            // Reads each table's JSON from the Res folder beside the tests.
            string Read(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Res", name + ".json"));
            // The unaltered files must load with 9 puzzle rows before the bad row is tried, so a
            // throw below comes from that row alone.
            Assert.Equal(9, new Tables(name => SimpleJSON.JSON.Parse(Read(name))).TbPuzzleConfig.DataList.Count);
            // For the table under test only, the first [ becomes [ plus the bad row and a comma,
            // putting the bad row first. For example [ {...} ] becomes [ {"id": "1"}, {...} ].
            // Each bad row has a field of the wrong type or is not an object at all.
            Assert.Throws<Luban.SerializationException>(() => new Tables(name => SimpleJSON.JSON.Parse(
                name == table ? new Regex(@"\[").Replace(Read(name), "[" + badRow + ",", 1) : Read(name))));
        }

        class RecordedStep : BaseStep
        {
            readonly List<string> log;
            readonly string name;
            readonly bool? result;

            /// <summary>
            /// timeOver defaults to -1 and goes to BaseStep unchanged.
            /// </summary>
            public RecordedStep(List<string> log, string name, bool? result, float timeOver = -1) : base(timeOver)
            {
                this.log = log;
                this.name = name;
                this.result = result;
            }

            /// <summary>
            /// Logs its name with the result it received, then finishes with its preset result. A
            /// null result never calls Done, so the step runs out its time limit.
            /// </summary>
            public override void Doing(bool preResult)
            {
                log.Add(name + " after " + preResult);
                if (result.HasValue) Done(result.Value);
            }
        }

        [Fact]
        public void StepManager_runs_steps_in_order_and_a_silent_step_times_out_as_failed()
        {
            GameRun.Start();
            var log = new List<string>();
            var manager = new StepManager();
            manager.steps.Add(new RecordedStep(log, "first", true));
            manager.steps.Add(new RecordedStep(log, "silent", null, timeOver: 2f));
            manager.steps.Add(new RecordedStep(log, "last", true));
            // Start(false) hands the first step false, and each later step gets the result of the
            // one before.
            Task<bool> run = manager.Start(false);
            GameRun.Wait(1.5f);
            // At 1.5 s the silent step is still waiting out its 2 s limit, so the last step has
            // not run.
            Assert.Equal(new[] { "first after False", "silent after True" }, log);
            GameRun.Wait(1.5f);
            Assert.True(run.IsCompletedSuccessfully);
            Assert.True(run.Result);
            // The timed-out step counts as failed, so the last step gets False. The run still
            // completes with a true result by 3 s.
            Assert.Equal(new[] { "first after False", "silent after True", "last after False" }, log);
        }

        [Theory]
        [InlineData("{\"cash\": 5, \"userName\": \"Ann\"}", 5, "Ann")]
        [InlineData("not json", 0, null)]
        public void UnityDeserialize_reads_json_and_gives_a_fresh_object_on_bad_json(string json, int cash, string name)
        {
            // Bad JSON gives a fresh UserInfo with cash 0, a null name and a non-null
            // collectingTask, not null or a throw.
            UserInfo info = DataMgr.UnityDeserialize<UserInfo>(json);
            Assert.NotNull(info);
            Assert.Equal(cash, info.cash);
            Assert.Equal(name, info.userName);
            Assert.NotNull(info.collectingTask);
        }

        [Theory]
        [InlineData("heartsQ", "Hearts", 10, false, "Q")]
        [InlineData("spadesA", "Spades", 11, true, "A")]
        [InlineData("clubs7", "Clubs", 7, false, "7")]
        public void CardImage_reads_value_and_rank_from_the_sprite_name(string sprite, string color, int value, bool ace, string rank)
        {
            GameRun.Start();
            // Face cards count 10, an ace 11 with isAce set, and number cards their number. The
            // rank is the sprite name after the suit, and the color comes from the given string.
            var image = new CardImage(DataMgr.LoadGameObject<Sprite>(sprite), color);
            Assert.Equal(value, image.value);
            Assert.Equal(ace, image.isAce);
            Assert.Equal(rank, image.name);
            Assert.Equal(Enum.Parse<CardColor>(color), image.color);
        }

        [Fact]
        public void LTBezier_starts_at_its_first_point_and_ends_at_its_last()
        {
            var a = new Vector3(0, 0, 0);
            var d = new Vector3(4, 1, 0);
            // A cubic Bézier passes through its two end points; the middle points only bend the
            // curve between them.
            var curve = new LTBezier(a, new Vector3(1, 3, 0), new Vector3(3, 3, 0), d, 0.1f);
            // The end points must match within 1e-4 to allow for float rounding.
            Assert.True((curve.point(0) - a).magnitude < 1e-4f, "start " + curve.point(0));
            Assert.True((curve.point(1) - d).magnitude < 1e-4f, "end " + curve.point(1));
        }
    }
}
