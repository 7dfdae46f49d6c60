// Test helper: starts the game as the program does (GameEntrance on a GameObject), runs frames on the
// engine stand-in's simulated clock and taps the screens by path, as the host does.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ET;
using FairyGUI;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class GameRun
    {
        static readonly string PrefsFile = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        /// <summary>A clean engine, world and PlayerPrefs; the profile, when given, is saved first.</summary>
        public static void Start(UserInfo profile = null)
        {
            Stop();
            if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
            Engine.Reset();
            if (profile != null)
            {
                PlayerPrefs.SetString(UserData.PlayerPrefsName, JsonConvert.SerializeObject(profile));
            }
            Launch();
        }

        /// <summary>Quits and starts again on the same saved PlayerPrefs.</summary>
        public static void Restart()
        {
            Stop();
            Engine.Reset();
            Launch();
        }

        /// <summary>A profile whose tutorial is finished, so the table takes every tap.</summary>
        public static UserInfo Finished(int cash = 2000, int dice = 1)
        {
            var info = new UserInfo { cash = cash, dice = dice, guide_id = 116, userName = "Guest" };
            foreach (int id in new[] { 10010, 10020, 10030 })
            {
                info.collectingTask.Add(id, new AtlasInfo { id = id });
            }
            return info;
        }

        /// <summary>Starts on this profile and logs in: the hall is open.</summary>
        public static void EnterHall(UserInfo profile)
        {
            Start(profile);
            Tap("UILogin/btnLogin");
        }

        /// <summary>Starts on this profile, logs in and taps Start Game: the bet panel is up.</summary>
        public static void EnterTable(UserInfo profile)
        {
            EnterHall(profile);
            Tap("UIHall/bottom/btnHome");
            Wait(2f);
        }

        /// <summary>Puts cards of these ranks (e.g. "A", "10", "K") on top of the shoe, in this order; the rest follow as they were.</summary>
        public static void OrderShoe(params string[] ranks)
        {
            CardComponent shoe = DeckComponent.Instance.cardComp;
            List<Card> rest = shoe.mCardsQueue.ToList();
            var top = new List<Card>();
            foreach (string rank in ranks)
            {
                Card card = rest.First(c => c.name == rank);
                rest.Remove(card);
                top.Add(card);
            }
            shoe.mCardsQueue = new Queue<Card>(top.Concat(rest));
        }

        /// <summary>Bets one 100 chip and deals from a shoe ordered player, dealer, player, dealer, then the draws.</summary>
        public static void BetAndDeal(params string[] ranks)
        {
            OrderShoe(ranks);
            Tap("UIGamePlay/betPanel/btn100");
            Tap("UIGamePlay/betAmountPanel/btn_deal");
            Wait(5.5f);
        }

        static void Launch()
        {
            new GameObject("GameEntrance").AddComponent<GameEntrance>();
            Engine.Run(1f);
        }

        static void Stop()
        {
            Engine.Quit();
            Application.platform = RuntimePlatform.WindowsPlayer;
            UnityEngine.Purchasing.UnityPurchasing.TestPurchasesPaid = false;
            GameEntrance.isInit = false;
        }

        public static GObject Tap(string path)
        {
            GObject target = GRoot.inst.Tap(path);
            Assert.True(target != null, "cannot tap " + path);
            Engine.Run(0.5f);
            return target;
        }

        public static void Wait(float seconds) => Engine.Run(seconds);

        public static GObject Find(string path) => GRoot.inst.Find(path);

        public static bool Visible(string path) => Find(path)?.visible == true;

        public static string Text(string path) => Find(path).asTextField.text;

        public static UserInfo Info => UserData.Instance.userInfo;

        /// <summary>The profile as saved in PlayerPrefs.</summary>
        public static UserInfo SavedProfile => JsonConvert.DeserializeObject<UserInfo>(PlayerPrefs.GetString(UserData.PlayerPrefsName, ""));

        public static T Window<T>(WindowId id) where T : Entity => UIManageSystem.Get(UIManage.Instance, id)?.GetComponent<T>();

        public static bool IsOpen(WindowId id) => UIManageSystem.Get(UIManage.Instance, id) != null;
    }
}
