/*
 * Drives the game end to end through a scripted runner, from startup and login through the
 * tutorial to rounds at the card table and dice rolls on the map. Each test starts the game with a
 * prepared or fresh profile, taps window elements by path and advances simulated time with waits.
 * It then checks the saved profile, the window state and the cards in the player's and dealer's
 * hands. The helpers at the top read the current table's hands and step the tutorial, which
 * advances through numbered guide steps in a fixed order.
 */
using System.Linq;
using ET;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Start, login, profile, tutorial and the card table with the dice and map.</summary>
    public class StartAndTableTests
    {
        /// <summary>
        /// Read through CardTable.Instance on every access, so after a restart or a new table these
        /// return the current hands and not stale ones.
        /// </summary>
        static Hand PlayerHand => CardTable.Instance.mPlayer.handComp;
        static Hand DealerHand => CardTable.Instance.mMaster.handComp;

        /// <summary>
        /// Card names act as ranks here and keep the hand's order, so an expected array like { "2",
        /// "4" } checks both the cards and the order they were dealt in.
        /// </summary>
        static string[] Ranks(Hand hand) => hand.Cards.Select(c => c.name).ToArray();

        /// <summary>Taps the guide's backdrop until its step closes (a tap while it types prints on).</summary>
        static void TapGuideBackdrop()
        {
            // The starting step is captured so the loop can stop as soon as it changes.
            int step = GameRun.Info.guide_id;
            // Capped at 20 taps so a stuck guide fails the assertion below instead of hanging the
            // test; each tap may only finish the typing text, so several can be needed.
            for (int i = 0; i < 20 && GameRun.Info.guide_id == step; i++)
            {
                GameRun.Tap("UIGuide/bg");
            }
            // Requires exactly one step of progress, so a tap that skipped a step would also fail.
            Assert.Equal(step + 1, GameRun.Info.guide_id);
        }

        static void AssertGuide(int step)
        {
            // The short wait lets the next guide window open before its step and visibility are
            // checked.
            GameRun.Wait(0.1f);
            Assert.Equal(step, GameRun.Info.guide_id);
            Assert.True(GameRun.IsOpen(WindowId.UIGuide), "guide " + step + " is not shown");
        }

        [Fact]
        public void Start_loads_the_tables_builds_the_game_scene_and_opens_login()
        {
            GameRun.Start();

            // These table lookups prove the config data loaded; the tutorial test later relies on
            // map node 13 landing on an event.
            Assert.Equal(2001, DataMgr.tables.TbMapNode.Get(13).item_id);
            Assert.True(DataMgr.tables.TbPuzzleConfig.DataMap.ContainsKey(10010));
            Assert.True(DataMgr.tables.TbShopConfig.DataMap.ContainsKey(40001));
            Assert.Equal(101, DataMgr.tables.TbGuideConfig.DataList[0].id);
            Scene scene = UserData.Instance.DomainScene();
            Assert.Equal(SceneType.CardTableScene, scene.SceneType);
            Assert.Same(SoundManage.Instance, scene.GetComponent<SoundManage>());
            Assert.Same(UIManage.Instance, scene.GetComponent<UIManage>());
            Assert.Same(IAPComponent.Instance, scene.GetComponent<IAPComponent>());
            Assert.Same(AppRatingComponent.Instance, scene.GetComponent<AppRatingComponent>());
            Assert.True(GameRun.IsOpen(WindowId.UILogin));
            Assert.True(GameRun.Visible("UILogin/btnLogin"));
        }

        [Fact]
        public void Login_opens_the_hall_with_the_top_bar_menu_offer_and_hall_picture()
        {
            UserInfo profile = GameRun.Finished(1234);
            profile.userName = "Ann";
            profile.collectFull.Add(10010);
            profile.hall_atlas_id = 10010;
            GameRun.Start(profile);

            GameRun.Tap("UILogin/btnLogin");

            Assert.False(GameRun.IsOpen(WindowId.UILogin));
            Assert.True(GameRun.IsOpen(WindowId.UIHall));
            // The profile was built with 1234 cash, so this also checks the thousands separator in
            // the hall.
            Assert.Equal("1,234", GameRun.Text("UIHall/userInfo/cashNum"));
            Assert.Equal("1", GameRun.Text("UIHall/userInfo/diceNum"));
            Assert.Equal("Ann", GameRun.Text("UIHall/userInfo/userName"));
            Assert.Equal("Start Game", ((GButton)GameRun.Find("UIHall/bottom/btnHome")).title);
            Assert.True(GameRun.Visible("UIHall/bottom/btnShop") && GameRun.Visible("UIHall/bottom/btnCollect"));
            Assert.True(GameRun.Visible("UIHall/btnFirstPay"));
            // The profile owns and selects picture 10010, so the hall is expected to place a scene
            // object whose name starts with Spine10010.
            Assert.Contains(Engine.SceneRoots, go => go.name.StartsWith("Spine10010"));
        }

        [Fact]
        public void A_new_profile_is_saved_and_a_change_is_read_back_on_the_next_start()
        {
            GameRun.Start();
            Assert.Equal(2000, GameRun.Info.cash);
            Assert.Equal(1, GameRun.Info.dice);
            Assert.Equal(new[] { 10010, 10020, 10030 }, GameRun.Info.collectingTask.Keys.ToArray());
            // The new profile is written to PlayerPrefs as JSON on the first start, before any
            // change.
            Assert.Contains("\"cash\":2000", PlayerPrefs.GetString(UserData.PlayerPrefsName));

            UserData.Instance.MapEventChangeCoin(-300);
            // The coin change is saved at once: 2000 - 300 = 1700 is already in PlayerPrefs before
            // the restart reads it back.
            Assert.Contains("\"cash\":1700", PlayerPrefs.GetString(UserData.PlayerPrefsName));
            GameRun.Restart();

            Assert.Equal(1700, GameRun.Info.cash);
            Assert.Equal(1, GameRun.Info.dice);
            Assert.Equal(3, GameRun.Info.collectingTask.Count);
        }

        [Fact]
        public void The_tutorial_runs_steps_101_to_116_and_is_saved_when_finished()
        {
            GameRun.Start();
            GameRun.Tap("UILogin/btnLogin");
            // A fresh profile begins at guide step 101, and each action below must advance exactly
            // one step.
            AssertGuide(101);
            GameRun.Tap("UIHall/bottom/btnHome");
            AssertGuide(102);
            TapGuideBackdrop();
            AssertGuide(103);
            GameRun.Tap("UIGamePlay/betPanel/btn100");
            AssertGuide(104);
            GameRun.Tap("UIGamePlay/betAmountPanel/btn_deal");
            // The long wait covers the deal animation before the hit step can be shown.
            GameRun.Wait(5f);
            AssertGuide(105);
            GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            GameRun.Wait(1f);
            AssertGuide(106);
            GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            AssertGuide(107);
            // After two hits the tutorial hand is expected to hold 2, 3, 4, 5 in that order.
            Assert.Equal(new[] { "2", "3", "4", "5" }, Ranks(PlayerHand));
            TapGuideBackdrop();
            AssertGuide(108);
            GameRun.Tap("UIGamePlay/btnDice");
            GameRun.Wait(2f);
            AssertGuide(109);
            TapGuideBackdrop();
            GameRun.Wait(5f);
            AssertGuide(110);
            // The tutorial roll is expected to land on map node 13, whose table entry has an item,
            // so the map event window opens.
            Assert.Equal(13, GameRun.Window<UIGamePlay>(WindowId.UIGamePlay).mMapBigComponent.localMapId);
            Assert.True(GameRun.IsOpen(WindowId.UIMapEvent));
            GameRun.Tap("UIGamePlay/map/mapRoot/12");
            AssertGuide(111);
            GameRun.Wait(3f);
            Assert.True(GameRun.IsOpen(WindowId.UIMapAtlas));
            // Landing on the event adds one piece to the collection count.
            Assert.Equal(1, UserData.Instance.GetCollectTotalNum());
            TapGuideBackdrop();
            GameRun.Wait(1f);
            AssertGuide(112);
            Assert.True(GameRun.IsOpen(WindowId.UIHall));
            Assert.False(GameRun.IsOpen(WindowId.UIGamePlay));
            // Finishing the collection step fills picture 10010, and the tutorial returns to the
            // hall.
            Assert.Contains(10010, GameRun.Info.collectFull);
            GameRun.Tap("UIHall/bottom/btnCollect");
            AssertGuide(113);
            GameRun.Tap("UICollect/list/list/0");
            AssertGuide(114);
            GameRun.Tap("UIViewImage/btnYes");
            AssertGuide(115);
            Assert.True(GameRun.IsOpen(WindowId.UIHall));
            TapGuideBackdrop();

            Assert.Equal(116, GameRun.Info.guide_id);
            Assert.False(UserData.Instance.IsGuiding);
            // Reaching 116 ends guiding and is written to PlayerPrefs, so the restart below keeps
            // the tutorial finished and the hall picture chosen.
            Assert.Contains("\"guide_id\":116", PlayerPrefs.GetString(UserData.PlayerPrefsName));
            GameRun.Restart();
            Assert.Equal(116, GameRun.Info.guide_id);
            Assert.Equal(10010, GameRun.Info.hall_atlas_id);
        }

        [Fact]
        public void Start_Game_opens_the_table_and_the_bet_panel_after_two_seconds()
        {
            GameRun.Start(GameRun.Finished());
            GameRun.Tap("UILogin/btnLogin");
            GameRun.Tap("UIHall/bottom/btnHome");

            Assert.True(GameRun.IsOpen(WindowId.UIGamePlay));
            Assert.False(GameRun.IsOpen(WindowId.UIHall));
            Assert.NotNull(CardTable.Instance.mPlayer);
            // The deck queue is expected to hold 53 cards as soon as the table opens.
            Assert.Equal(53, DeckComponent.Instance.cardComp.mCardsQueue.Count);
            Assert.False(GameRun.Visible("UIGamePlay/betPanel"));
            // The bet panel stays hidden until this wait has passed.
            GameRun.Wait(1.6f);
            Assert.True(GameRun.Visible("UIGamePlay/betPanel"));
            Assert.Equal("2,000", GameRun.Text("UIGamePlay/cashPanel/txtMyCash"));
        }

        [Fact]
        public void Chips_sum_clear_empties_and_deal_charges_and_deals_player_dealer_player_dealer()
        {
            GameRun.EnterTable(GameRun.Finished());
            GameRun.Tap("UIGamePlay/betPanel/btn500");
            GameRun.Tap("UIGamePlay/betPanel/btn25");
            // Chips add up: 500 + 25 gives $525, and clearing hides the amount panel again.
            Assert.Equal("$525", GameRun.Text("UIGamePlay/betAmountPanel/txtBetTotalAmount"));
            GameRun.Tap("UIGamePlay/betAmountPanel/btn_clear");
            Assert.False(GameRun.Visible("UIGamePlay/betAmountPanel"));

            // Cards are dealt alternately: player, dealer, player, dealer, so the player gets 2
            // and 4 and the dealer 3 and 5.
            GameRun.BetAndDeal("2", "3", "4", "5");

            // The deal charges the 100 bet: 2000 - 100 = 1900.
            Assert.Equal(1900, GameRun.Info.cash);
            Assert.Equal(new[] { "2", "4" }, Ranks(PlayerHand));
            Assert.Equal(new[] { "3", "5" }, Ranks(DealerHand));
            Assert.Equal(100, PlayerHand.BitChip);
            Assert.True(GameRun.Visible("UIGamePlay/txtMyBetCash"));
            Assert.Equal("$100", GameRun.Text("UIGamePlay/txtMyBetCash"));
            Assert.True(GameRun.Visible("UIGamePlay/btnsPanel"));
        }

        [Theory]
        [InlineData(false, WindowId.UIFirstPay)]
        [InlineData(true, WindowId.UIShop)]
        public void A_pile_past_the_cash_is_refused_and_sends_to_the_offer_or_the_shop(bool firstPaid, WindowId opened)
        {
            // With 50 cash a 100 chip is more than the player has, so the bet is refused and no
            // cash moves.
            UserInfo profile = GameRun.Finished(50);
            profile.first_pay = firstPaid;
            GameRun.EnterTable(profile);

            GameRun.Tap("UIGamePlay/betPanel/btn100");
            GameRun.Wait(1f);

            Assert.True(GameRun.IsOpen(opened));
            Assert.Equal(50, GameRun.Info.cash);
            // The first-pay offer opens over the table, while the shop replaces it, so the table
            // stays open only when first pay has not been made.
            Assert.Equal(!firstPaid, GameRun.IsOpen(WindowId.UIGamePlay));
        }

        [Theory]
        [InlineData("btnBuy", 1850, 50)]
        [InlineData("btnCancel", 1900, 0)]
        public void A_dealer_ace_offers_insurance_of_half_the_bet(string button, int cash, int insured)
        {
            GameRun.EnterTable(GameRun.Finished());
            // The dealer's face card is A, which triggers the insurance offer of half the 100 bet.
            GameRun.BetAndDeal("10", "A", "9", "7");
            Assert.True(GameRun.Visible("UIGamePlay/insuredPanel"));
            Assert.Equal("INSURE BET $50", GameRun.Text("UIGamePlay/insuredPanel/txtTip"));

            GameRun.Tap("UIGamePlay/insuredPanel/" + button);
            GameRun.Wait(1.5f);

            // Buying charges the 50 premium: 1900 - 50 = 1850; cancelling leaves 1900 and no
            // insured chip.
            Assert.Equal(cash, GameRun.Info.cash);
            Assert.Equal(insured, PlayerHand.BitInsureChip);
            Assert.True(GameRun.Visible("UIGamePlay/btnsPanel"));
        }

        [Fact]
        public void Hit_draws_a_card_and_a_bust_ends_the_hand()
        {
            GameRun.EnterTable(GameRun.Finished());
            // Player gets 10 and 6, the dealer 10 and 7; the next two cards, 2 then K, go to the
            // player's hits.
            GameRun.BetAndDeal("10", "10", "6", "7", "2", "K");

            GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            GameRun.Wait(1f);
            Assert.Equal(new[] { "10", "6", "2" }, Ranks(PlayerHand));
            Assert.True(GameRun.Visible("UIGamePlay/btnsPanel"));

            GameRun.Tap("UIGamePlay/btnsPanel/btnHit");
            GameRun.Wait(1f);
            // 10 + 6 + 2 + 10 = 28 is a bust, so the dealer draws nothing more.
            Assert.Equal(28, PlayerHand.TotalValue());
            Assert.Equal(2, DealerHand.Cards.Count);
            GameRun.Wait(5f);
            // The lost bet is not returned, so cash stays at 1900 and the hand is cleared for the
            // next bet.
            Assert.Equal(1900, GameRun.Info.cash);
            Assert.True(GameRun.Visible("UIGamePlay/betPanel"));
            Assert.Empty(PlayerHand.Cards);
        }

        [Fact]
        public void Stand_lets_the_dealer_draw_to_17_and_a_win_pays_one_to_one()
        {
            GameRun.EnterTable(GameRun.Finished());
            // Player holds 10 and 9 for 19; the dealer holds 10 and 5 and draws the spare 2.
            GameRun.BetAndDeal("10", "10", "9", "5", "2");

            GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            GameRun.Wait(3.5f);

            // The dealer stops at 10 + 5 + 2 = 17, and 19 beats it: 1900 + 200 returned gives
            // 2100.
            Assert.Equal(new[] { "10", "5", "2" }, Ranks(DealerHand));
            Assert.Equal(2100, GameRun.Info.cash);
            Assert.Equal("2,100", GameRun.Text("UIGamePlay/cashPanel/txtMyCash"));
            // One finished round is expected to add 20 to dice progress.
            Assert.Equal(20, GameRun.Info.dice_prog);
            GameRun.Wait(2f);
            Assert.True(GameRun.Visible("UIGamePlay/betPanel"));
            Assert.Empty(DealerHand.Cards);
        }

        [Fact]
        public void Double_charges_the_bet_again_draws_one_card_then_the_dealer_plays()
        {
            GameRun.EnterTable(GameRun.Finished());
            // Player holds 5 and 6 for 11, the dealer 10 and 7 for 17; the 9 is the one card the
            // double draws.
            GameRun.BetAndDeal("5", "10", "6", "7", "9");

            GameRun.Tap("UIGamePlay/btnsPanel/btnDouble");
            // Doubling charges another 100 at once: 1900 - 100 = 1800.
            Assert.Equal(1800, GameRun.Info.cash);
            GameRun.Wait(1.5f);
            Assert.Equal(new[] { "5", "6", "9" }, Ranks(PlayerHand));
            Assert.Equal(200, PlayerHand.BitChip);
            GameRun.Wait(3f);
            // 5 + 6 + 9 = 20 beats the dealer's 17, paying twice the 200 stake: 1800 + 400 = 2200.
            Assert.Equal(2200, GameRun.Info.cash);
        }

        [Fact]
        public void Split_plays_a_second_hand_with_the_same_bet()
        {
            GameRun.EnterTable(GameRun.Finished());
            // Player holds two 8s to split; the dealer holds 10 and 7, and the 10 and J fill the
            // two hands after the split.
            GameRun.BetAndDeal("8", "10", "8", "7", "10", "J");

            GameRun.Tap("UIGamePlay/btnsPanel/btnSplit");
            // The split charges a second 100 bet: 1900 - 100 = 1800.
            Assert.Equal(1800, GameRun.Info.cash);
            GameRun.Wait(3.5f);
            Hand split = CardTable.Instance.mPlayer.splitComp;
            Assert.Equal(new[] { "8", "10" }, Ranks(split));
            Assert.Equal(new[] { "8", "J" }, Ranks(PlayerHand));
            Assert.Equal(100, split.BitChip);

            GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            // The first stand finishes the split hand, and play moves to the main hand.
            Assert.False(split.IsHitting);
            GameRun.Tap("UIGamePlay/btnsPanel/btnStand");
            GameRun.Wait(5f);
            // Both hands score 18 against the dealer's 17, each paying 200: 1800 + 400 = 2200.
            Assert.Equal(2200, GameRun.Info.cash);
        }

        [Fact]
        public void Surrender_gives_up_the_bet_and_ends_the_round()
        {
            GameRun.EnterTable(GameRun.Finished());
            GameRun.BetAndDeal("10", "10", "6", "7");

            // Surrender is raised as a player action event on the domain scene instead of a button
            // tap.
            EventSystem.Instance.Publish(UserData.Instance.DomainScene(),
                new ET.UIEvent.PlayerActionSend { playerAction = EPlayerAction.Surrender });
            // The bet is cleared at once, and the 100 already charged is not refunded, so cash
            // stays at 1900.
            Assert.Equal(0, PlayerHand.BitChip);
            GameRun.Wait(2.5f);

            Assert.Equal(1900, GameRun.Info.cash);
            Assert.True(GameRun.Visible("UIGamePlay/betPanel"));
            Assert.Empty(PlayerHand.Cards);
            Assert.True(CardTable.Instance.IsEndSettlement);
        }

        [Fact]
        public void Dice_progress_gives_dice_and_a_roll_moves_both_maps_to_the_landing_event()
        {
            UserInfo profile = GameRun.Finished();
            profile.dice = 0;
            profile.dice_prog = 90;
            GameRun.EnterTable(profile);

            // Progress 90 + 130 = 220 is expected to give two dice and leave 20.
            UserData.Instance.AddDiceProgress(130);
            GameRun.Wait(3f);
            Assert.Equal(2, GameRun.Info.dice);
            Assert.Equal(20, GameRun.Info.dice_prog);
            Assert.Equal("2", ((GButton)GameRun.Find("UIGamePlay/btnDice")).title);

            GameRun.Tap("UIGamePlay/btnDice");
            Assert.Equal(1, GameRun.Info.dice);
            var gamePlay = GameRun.Window<UIGamePlay>(WindowId.UIGamePlay);
            GameRun.Wait(2f);
            // Capped at 300 frames so a token that never stops moving cannot hang the test.
            for (int frame = 0; frame < 300 && gamePlay.mMapBigComponent.IsMoving; frame++)
            {
                Engine.Frame();
            }

            int landing = gamePlay.mMapBigComponent.localMapId;
            // The landing node is expected to lie between 3 and 14, a move of 2 to 12 from node 1.
            Assert.InRange(landing - 1, 2, 12);
            Assert.Equal(landing, gamePlay.mMapComponent.localMapId);
            // The map event window opens only when the landing node's table entry has a nonzero
            // item.
            Assert.Equal(DataMgr.tables.TbMapNode.Get(landing).item_id != 0, GameRun.IsOpen(WindowId.UIMapEvent));
        }
    }
}
