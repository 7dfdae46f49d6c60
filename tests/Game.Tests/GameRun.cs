// Test helper: starts the game as the program does (GameEntrance on a GameObject), runs frames on the
// engine stand-in's simulated clock and taps the screens by path, as the host does.
using System.IO;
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
        public static UserInfo Finished(int cash = 2000)
        {
            var info = new UserInfo { cash = cash, dice = 1, guide_id = 116, userName = "Guest" };
            foreach (int id in new[] { 10010, 10020, 10030 })
            {
                info.collectingTask.Add(id, new AtlasInfo { id = id });
            }
            return info;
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

        public static T Window<T>(WindowId id) where T : Entity => UIManageSystem.Get(UIManage.Instance, id)?.GetComponent<T>();

        public static bool IsOpen(WindowId id) => UIManageSystem.Get(UIManage.Instance, id) != null;
    }
}
