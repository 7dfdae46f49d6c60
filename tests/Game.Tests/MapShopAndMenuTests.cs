/*
 * Plays the game through GameRun taps and simulated waits to check the flows around the table.
 * These cover map nodes that pay, tax, give or take atlas pieces; the collect screen; the shop,
 * first-pay offer and waiting screen around store purchases; settings, mail, rules and leaving the
 * table; music and clips; and a few library calls. Each test builds a profile with
 * GameRun.Finished and enters the hall or the table. It then asserts on open windows, widget text,
 * the live profile (GameRun.Info) and the saved copy (GameRun.SavedProfile). The waits must
 * outlast the animations that play before a window opens or closes.
 */
using System;
using System.IO;
using System.Linq;
using ET;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Map events, collect, shop and purchases, menus, leaving the table, sound, rating, library pieces.</summary>
    public class MapShopAndMenuTests
    {
        /// <summary>Moves both maps from node 1 as a roll of this sum does, then lets the event play for 2 s.</summary>
        static void MoveMapsAndPlayEvent(int step)
        {
            // coGotoMap is a coroutine started without awaiting, so the wait below is what lets
            // the walk play out. The wait grows with the step at 1.8 + 0.2 s a node, so a step of
            // 4 waits 2.6 s.
            UIGamePlaySystem.coGotoMap(GameRun.Window<UIGamePlay>(WindowId.UIGamePlay), step).Coroutine();
            GameRun.Wait(1.8f + 0.2f * step);
            // The event window must be open once the walk ends and closed again 2.1 s later. If it
            // played longer, the next assertion would fail.
            Assert.True(GameRun.IsOpen(WindowId.UIMapEvent), "no map event");
            GameRun.Wait(2.1f);
            Assert.False(GameRun.IsOpen(WindowId.UIMapEvent));
        }

        /// <summary>
        /// Gives an atlas pieces id+1 up to id+pieces, e.g. id 10010 with 8 pieces adds 10011 to
        /// 10018. Only a full nine marks it complete and adds it to collectFull, the shape a
        /// finished atlas has in a profile. The id must already be a key of collectingTask.
        /// </summary>
        static void AddAtlas(UserInfo info, int id, int pieces)
        {
            var atlas = info.collectingTask[id];
            atlas.collectAtlas.AddRange(Enumerable.Range(id + 1, pieces));
            if (pieces == 9)
            {
                atlas.complete = true;
                info.collectFull.Add(id);
            }
        }

        /// <summary>
        /// Moves start from node 1, so step 1 lands on node 2 and step 4 on node 5.
        /// </summary>
        [Theory]
        [InlineData(1, 2000, "UIMapCoin/btnCollect", 2200)]  // node 2 gives 200
        [InlineData(4, 100, "UIMapCoin/bg", 0)]             // node 5 taxes 300: cash stops at 0
        public void A_coin_node_shows_the_event_then_collects_a_gain_or_pays_a_tax(int step, int cash, string tap, int after)
        {
            GameRun.EnterTable(GameRun.Finished(cash));
            MoveMapsAndPlayEvent(step);

            Assert.True(GameRun.IsOpen(WindowId.UIMapCoin));
            // The panel shows the cash before the event applies, formatted with group separators,
            // so 2000 reads "2,000".
            Assert.Equal(string.Format("{0:N0}", cash), GameRun.Text("UIMapCoin/scorePanel/txtNum"));
            // Collect on a gain, or the backdrop on a tax, closes the window and applies the
            // change. A 300 tax on 100 cash leaves 0, not -200.
            GameRun.Tap(tap);
            Assert.False(GameRun.IsOpen(WindowId.UIMapCoin));
            // The saved profile must match the live one, so the change is written as soon as it is
            // applied.
            Assert.Equal(after, GameRun.Info.cash);
            Assert.Equal(after, GameRun.SavedProfile.cash);
        }

        [Fact]
        public void An_atlas_node_gains_the_last_piece_and_three_finished_atlases_bring_the_next_group()
        {
            // 10010 and 10020 are full and 10030 holds 8 of 9 pieces: 9 + 9 + 8 = 26 of the
            // group's 27, as the header shows.
            var profile = GameRun.Finished();
            AddAtlas(profile, 10010, 9);
            AddAtlas(profile, 10020, 9);
            AddAtlas(profile, 10030, 8);
            GameRun.EnterTable(profile);
            Assert.Equal("26/27", GameRun.Text("UIGamePlay/topHeaderPanel/txtDebris"));

            MoveMapsAndPlayEvent(3);  // node 4 gives a piece: only 10039 is left to drop

            Assert.True(GameRun.IsOpen(WindowId.UIMapAtlas));
            Assert.Equal("COLLECT", GameRun.Find("UIMapAtlas/btnMid").asButton.title);
            // The last piece makes 9/9, so the middle button reads COLLECT and the list holds
            // 10031 to 10039 in order.
            Assert.Equal("COLLECT 9/9", GameRun.Text("UIMapAtlas/txtCollect"));
            Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(10031 + i, (int)GameRun.Find("UIMapAtlas/list/" + i).data));
            // 10030 already counts as full before the tap; the tap is what moves on to the next
            // group.
            Assert.Contains(10030, GameRun.Info.collectFull);
            GameRun.Tap("UIMapAtlas/btnMid");

            Assert.False(GameRun.IsOpen(WindowId.UIMapAtlas));
            // With all three atlases done, the next group 10040 to 10060 replaces the whole task
            // set. The droppable pool refills to 3 × 9 = 27, and the header restarts at 0/27.
            Assert.Equal(new[] { 10040, 10050, 10060 }, GameRun.SavedProfile.collectingTask.Keys.ToArray());
            Assert.Equal(27, UserData.Instance.randomAtlas.Count);
            Assert.Equal("0/27", GameRun.Text("UIGamePlay/topHeaderPanel/txtDebris"));
        }

        [Fact]
        public void An_atlas_penalty_node_loses_a_piece()
        {
            // Atlas 10020 holds 10021 and 10022. The penalty node takes one, leaving 1/9, and the
            // button reads RETURN because the atlas is not full.
            var profile = GameRun.Finished();
            AddAtlas(profile, 10020, 2);
            GameRun.EnterTable(profile);

            MoveMapsAndPlayEvent(8);  // node 9 takes a piece

            Assert.Equal("RETURN", GameRun.Find("UIMapAtlas/btnMid").asButton.title);
            Assert.Equal("COLLECT 1/9", GameRun.Text("UIMapAtlas/txtCollect"));
            // The loss is already saved while the window is still open.
            Assert.Single(GameRun.SavedProfile.collectingTask[10020].collectAtlas);
            GameRun.Tap("UIMapAtlas/btnMid");
            Assert.Equal("1/27", GameRun.Text("UIGamePlay/topHeaderPanel/txtDebris"));
        }

        [Fact]
        public void Collect_lists_the_puzzles_and_a_finished_one_viewed_becomes_the_hall_picture()
        {
            // Only 10020 is finished, so only its card opens the picture viewer.
            var profile = GameRun.Finished();
            AddAtlas(profile, 10020, 9);
            GameRun.EnterHall(profile);

            GameRun.Tap("UIHall/bottom/btnCollect");
            Assert.True(GameRun.IsOpen(WindowId.UICollect));
            // The collect screen replaces the hall instead of opening over it.
            Assert.False(GameRun.IsOpen(WindowId.UIHall));
            Assert.Equal(9, GameRun.Find("UICollect/list/list").asList.numChildren);

            GameRun.Tap("UICollect/list/list/0");  // 10010, unfinished
            Assert.False(GameRun.IsOpen(WindowId.UIViewImage));
            GameRun.Tap("UICollect/list/list/1");  // 10020, finished
            Assert.True(GameRun.IsOpen(WindowId.UIViewImage));
            GameRun.Tap("UIViewImage/btnYes");

            Assert.False(GameRun.IsOpen(WindowId.UIViewImage));
            // Confirming in the viewer saves the viewed atlas as the hall picture.
            Assert.Equal(10020, GameRun.SavedProfile.hall_atlas_id);
        }

        [Fact]
        public void Shop_tabs_buy_dice_with_coins_and_a_coin_pack_goes_to_the_store_unpaid()
        {
            // Finished() with no arguments gives 2000 cash and 1 die, the start every number below
            // relies on.
            GameRun.EnterHall(GameRun.Finished());

            GameRun.Tap("UIHall/userInfo/btn_adddice");
            Assert.True(GameRun.IsOpen(WindowId.UIShop));
            Assert.True(GameRun.Visible("UIShop/diceList"));
            Assert.False(GameRun.Visible("UIShop/coinList"));

            GameRun.Tap("UIShop/diceList/0/btnBuy");  // 1 die for 500
            // 2000 - 500 = 1500 and 1 + 1 = 2 at once. The shop's cash label shows the new amount
            // only after the 1 s wait, and the reward window lists the die alone.
            Assert.Equal(1500, GameRun.Info.cash);
            Assert.Equal(2, GameRun.Info.dice);
            GameRun.Wait(1f);
            Assert.Equal("1,500", GameRun.Text("UIShop/userInfo/cashNum"));
            Assert.Equal("1", GameRun.Text("UIReward/reward_1/txtNum"));
            Assert.False(GameRun.Visible("UIReward/reward_2"));
            GameRun.Tap("UIReward/btnCollect");

            // btnTab switches the shop to the coin packs.
            GameRun.Tap("UIShop/btnTab");
            Assert.True(GameRun.Visible("UIShop/coinList"));
            Assert.Equal(6, GameRun.Find("UIShop/coinList").asList.numChildren);
            // A coin pack goes through the store, which does not pay in this run, so cash stays
            // 1500 and no reward opens.
            GameRun.Tap("UIShop/coinList/0/btnBuy");
            Assert.Equal(1500, GameRun.Info.cash);
            Assert.False(GameRun.IsOpen(WindowId.UIReward));

            GameRun.Tap("UIShop/userInfo/btn_adddice");
            Assert.True(GameRun.Visible("UIShop/diceList"));
            // Leaving by home and coming back by the hall's shop button opens the coin tab, unlike
            // the add-dice button, which always opens dice.
            GameRun.Tap("UIShop/bottom/btnHome");
            Assert.True(GameRun.IsOpen(WindowId.UIHall));
            GameRun.Tap("UIHall/bottom/btnShop");
            Assert.True(GameRun.Visible("UIShop/coinList"));
        }

        [Fact]
        public void First_pay_offer_shows_40001_buys_unpaid_and_closes_by_button_or_backdrop()
        {
            GameRun.EnterHall(GameRun.Finished());

            GameRun.Tap("UIHall/btnFirstPay");
            Assert.Equal("10,000", GameRun.Text("UIFirstPay/txt_coin"));
            Assert.Equal("5", GameRun.Text("UIFirstPay/txt_dice"));
            // Without a paid store result the offer stays open, first_pay stays false and no coins
            // arrive.
            GameRun.Tap("UIFirstPay/btnBuy");
            Assert.True(GameRun.IsOpen(WindowId.UIFirstPay));
            Assert.False(GameRun.Info.first_pay);
            Assert.Equal(2000, GameRun.Info.cash);

            GameRun.Tap("UIFirstPay/btnClose");
            Assert.False(GameRun.IsOpen(WindowId.UIFirstPay));
            GameRun.Tap("UIHall/btnFirstPay");
            // The backdrop closes the offer just as the close button does.
            GameRun.Tap("UIFirstPay/bg");
            Assert.False(GameRun.IsOpen(WindowId.UIFirstPay));
        }

        [Fact]
        public void Waiting_shows_while_the_store_works_and_closes_after_or_after_15_seconds()
        {
            GameRun.EnterHall(GameRun.Finished());
            GameRun.Tap("UIHall/btnFirstPay");

            // Tapping through GRoot and then running exactly one Engine.Frame shows the waiting
            // window opens on the tap and is gone by the next frame.
            GRoot.inst.Tap("UIFirstPay/btnBuy");
            Assert.True(GameRun.IsOpen(WindowId.UIWaiting));
            Engine.Frame();
            Assert.False(GameRun.IsOpen(WindowId.UIWaiting));

            // Marks a purchase in progress and publishes the event that shows the waiting window.
            // With no store answer it is still up at 14.5 s and gone by 15.5 s. The timeout also
            // clears the in-progress flag.
            IAPComponent.Instance.m_PurchaseInProgress = true;
            EventSystem.Instance.Publish(UserData.Instance.DomainScene(), new ET.UIEvent.RefreshPurchaseInProgress { purchaseInProgress = true });
            GameRun.Wait(14.5f);
            Assert.True(GameRun.IsOpen(WindowId.UIWaiting));
            GameRun.Wait(1f);
            Assert.False(GameRun.IsOpen(WindowId.UIWaiting));
            Assert.False(IAPComponent.Instance.m_PurchaseInProgress);
        }

        [Fact]
        public void A_granted_first_pay_shows_the_reward_and_collect_closes_it()
        {
            GameRun.EnterHall(GameRun.Finished());
            // Android plus paid test purchases lets the store grant the offer.
            Application.platform = RuntimePlatform.Android;
            UnityEngine.Purchasing.UnityPurchasing.TestPurchasesPaid = true;

            GameRun.Tap("UIHall/btnFirstPay");
            GameRun.Tap("UIFirstPay/btnBuy");

            // 2000 + 10,000 = 12,000 cash and 1 + 5 = 6 dice, all saved at once. first_pay turning
            // true is what hides the offer button in the hall.
            Assert.Equal(12000, GameRun.SavedProfile.cash);
            Assert.Equal(6, GameRun.SavedProfile.dice);
            Assert.True(GameRun.SavedProfile.first_pay);
            Assert.False(GameRun.IsOpen(WindowId.UIFirstPay));
            Assert.False(GameRun.Visible("UIHall/btnFirstPay"));
            Assert.Equal("10,000", GameRun.Text("UIReward/reward_2/txtNum"));
            GameRun.Tap("UIReward/btnCollect");
            Assert.False(GameRun.IsOpen(WindowId.UIReward));
        }

        [Fact]
        public void Settings_toggle_and_save_music_and_sound_and_show_the_version()
        {
            GameRun.EnterHall(GameRun.Finished());
            GameRun.Tap("UIHall/userInfo/btn_menu");
            GameRun.Tap("UIHall/userInfo/menuBtns/btn_settings");

            Assert.Equal("Version:" + Application.version, GameRun.Text("UISetting/txtVersion"));
            // Music starts on, shown as a selected tab; one tap on each tab turns music and sound
            // off.
            Assert.True(GameRun.Find("UISetting/tabMusic").asButton.selected);
            GameRun.Tap("UISetting/tabMusic");
            GameRun.Tap("UISetting/tabSound");
            Assert.False(GameRun.Find("UISetting/tabSound").asButton.selected);
            GameRun.Tap("UISetting/btnClose");
            Assert.False(GameRun.IsOpen(WindowId.UISetting));

            // Restart reads the mute settings back from PlayerPrefs, so both must survive it.
            GameRun.Restart();
            Assert.True(SoundManage.Instance.MusicMute);
            Assert.True(SoundManage.Instance.SoundMute);
            GameRun.Tap("UILogin/btnLogin");
            GameRun.Tap("UIHall/bottom/btnHome");
            GameRun.Tap("UIGamePlay/btnMenu");
            GameRun.Tap("UIGamePlay/menuBtnsPanel/btnSetting");
            // The same settings window opened from the game menu shows both off after the restart.
            Assert.False(GameRun.Find("UISetting/tabMusic").asButton.selected);
            Assert.False(GameRun.Find("UISetting/tabSound").asButton.selected);
            GameRun.Tap("UISetting/tabMusic");
            // Turning music back on writes 0 to its pref. The -1 default would show only if
            // nothing had been written.
            Assert.Equal(0, PlayerPrefs.GetInt(SoundManage.PlayerPrefsMusicMute, -1));
        }

        [Fact]
        public void Mail_opens_from_the_top_menu_and_closes()
        {
            GameRun.EnterHall(GameRun.Finished());
            GameRun.Tap("UIHall/userInfo/btn_menu");
            // The menu button closes the menu it opened.
            GameRun.Tap("UIHall/userInfo/btn_menu");
            // A closed menu leaves its buttons untouchable, so mail is reachable only with the
            // menu open.
            Assert.False(GameRun.Find("UIHall/userInfo/menuBtns/btn_mail").touchable);
            GameRun.Tap("UIHall/userInfo/btn_menu");
            GameRun.Tap("UIHall/userInfo/menuBtns/btn_mail");
            Assert.True(GameRun.IsOpen(WindowId.UIMail));
            GameRun.Tap("UIMail/btnClose");
            Assert.False(GameRun.IsOpen(WindowId.UIMail));
        }

        [Fact]
        public void Rules_from_the_game_menu_show_GameRule_txt()
        {
            GameRun.EnterTable(GameRun.Finished());
            GameRun.Tap("UIGamePlay/btnMenu");
            GameRun.Tap("UIGamePlay/menuBtnsPanel/btnRule");

            // Choosing the rules hides the menu panel.
            Assert.False(GameRun.Visible("UIGamePlay/menuBtnsPanel"));
            string rules = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Res", "GameRule.txt"));
            // The rules window must show exactly the text of the GameRule.txt copied beside the
            // tests.
            Assert.Equal(rules, GameRun.Text("UIGameRule/ruleCom/content"));
        }

        [Fact]
        public void Home_from_the_game_menu_leaves_and_clears_the_table_and_opens_the_hall()
        {
            GameRun.EnterTable(GameRun.Finished());
            // The table and its root are held before leaving so they can still be checked once the
            // table is gone.
            CardTable table = CardTable.Instance;
            Transform tableRoot = table.tableRoot;
            GameRun.Tap("UIGamePlay/btnMenu");
            GameRun.Tap("UIGamePlay/menuBtnsPanel/btnHome");

            // Leaving must dispose the table and remove its root object from the scene, not just
            // close the window.
            Assert.True(table.IsDisposed);
            Assert.DoesNotContain(tableRoot.gameObject, Engine.SceneRoots);
            Assert.False(GameRun.IsOpen(WindowId.UIGamePlay));
            Assert.True(GameRun.IsOpen(WindowId.UIHall));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Music_loops_and_a_deal_plays_its_clip_unless_muted(bool muted)
        {
            GameRun.Start(GameRun.Finished());
            // Prefs are written after Start and read on Restart, so the mute setting is in force
            // from login on.
            PlayerPrefs.SetInt(SoundManage.PlayerPrefsMusicMute, muted ? 1 : 0);
            PlayerPrefs.SetInt(SoundManage.PlayerPrefsSoundMute, muted ? 1 : 0);
            PlayerPrefs.Save();
            GameRun.Restart();
            GameRun.Tap("UILogin/btnLogin");
            GameRun.Tap("UIHall/bottom/btnHome");
            GameRun.Wait(2f);
            // Bets 100, then deals through GRoot so the clips are checked right after the deal
            // tap.
            GameRun.Tap("UIGamePlay/betPanel/btn100");
            GRoot.inst.Tap("UIGamePlay/betAmountPanel/btn_deal");

            var clips = SoundManage.Instance.m_clips;
            // TryGetValue && IsPlaying counts a missing clip as not playing. In the muted row it
            // passes whether the clip was never loaded or is stopped.
            Assert.Equal(!muted, clips.TryGetValue("throw_chips", out SoundData chips) && chips.IsPlaying);
            Assert.Equal(!muted, clips.TryGetValue(ET.Client.SoundNames.bg_music, out SoundData music) && music.IsPlaying && music.audio.loop);
        }

        [Fact]
        public void Tutorial_step_111_requests_and_launches_the_review_flow()
        {
            GameRun.Start();
            GameRun.Tap("UILogin/btnLogin");
            bool reviewed = false;
            // Watches Unity's log for the success line of the store rating flow.
            Application.LogCallback listen = (text, stack, type) => reviewed |= text == "ANDROID Review Success";
            Application.logMessageReceived += listen;
            try
            {
                GameRun.Info.guide_id = 110;
                // Moving from guide step 110 to 111 must not log at once; the line must arrive
                // within 0.5 s.
                UserData.Instance.NextStepGuideId();
                Assert.False(reviewed);
                GameRun.Wait(0.5f);
            }
            finally
            {
                // Removing the listener in finally keeps a failed assertion from leaving it
                // attached for later tests.
                Application.logMessageReceived -= listen;
            }
            Assert.True(reviewed);
            // The step also opens a map event.
            Assert.True(GameRun.IsOpen(WindowId.UIMapEvent));
        }

        /// <summary>
        /// An empty subclass, enough to create a game instance for the GameplayKit check.
        /// </summary>
        class TestGame : QFramework.Game
        {
        }

        [Fact]
        public void Library_pieces_work_by_their_public_calls()
        {
            GameRun.Start();

            // StepManager, DataMgr.UnityDeserialize, CardImage and LTBezier are tried in RuleTests.
            // D.InitLogger: the log goes to output.txt.
            string output = Path.Combine(Application.dataPath, "output.txt");
            D.InitLogger();
            D.Log("logged to the file");
            Assert.Contains("logged to the file", File.ReadAllText(output));
            // Deleting the file means the next run's check reads only its own line.
            File.Delete(output);

            // QFramework GameplayKit: a game makes its mode; disposing it drops its event listeners.
            var game = new TestGame();
            // A new game must already have its mode.
            Assert.NotNull(game.GameMode);
            int heard = 0;
            game.EventSystem.Register<int>(n => heard += n);
            game.EventSystem.Send(1);
            game.Dispose();
            game.EventSystem.Send(1);
            // The Send before Dispose reaches the listener and the one after does not, so heard
            // ends at 1, not 2.
            Assert.Equal(1, heard);
        }
    }
}
