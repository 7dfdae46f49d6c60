using System;
using System.Linq;
using System.Reflection;
using FairyGUI;

namespace ET
{
    [ObjectSystem]
    public class UIManageAwakeSystem : AwakeSystem<UIManage>
    {
        protected override void Awake(UIManage self)
        {
            // The manager's awake and load events are forwarded unchanged to UIManageSystem.
            UIManageSystem.Awake(self);
        }
    }

    [ObjectSystem]
    public class UIManageLoadSystem : LoadSystem<UIManage>
    {
        protected override void Load(UIManage self)
        {
            // Load forwards to UIManageSystem.Load in the same way as Awake.
            UIManageSystem.Load(self);
        }
    }

    [FriendOf(typeof(UIManage))]
    [FriendOf(typeof(UIWindow))]
    public static class UIManageSystem
    {
        public static void Awake(this UIManage self)
        {
            UIManage.Instance = self;
            self.Load();
        }

        /// <summary>
        /// Finds every view class by its [UIView] attribute.
        /// </summary>
        public static void Load(this UIManage self)
        {
            self.viewTypes.Clear();
            foreach (Type type in typeof(UIManage).Assembly.GetTypes())
            {
                UIViewAttribute attr = type.GetCustomAttribute<UIViewAttribute>();
                if (attr != null)
                {
                    self.viewTypes[attr.WindowId] = type;
                }
            }
        }

        /// <summary>
        /// Builds the screen named after the WindowId from the view package, wraps it in a UIWindow
        /// with its view class, and shows it. A window that is already open is left as it is.
        /// </summary>
        public static void ShowUI(this UIManage self, WindowId id, ShowWindowData data = null)
        {
            if (self.showWindows.ContainsKey(id))
            {
                return;
            }
            GObject gObject = UIPackage.CreateObject("UIMainPackage", id.ToString());
            UIWindow window = self.AddChild<UIWindow, GObject, ShowWindowData>(gObject, data);
            window.WindowId = id;
            self.showWindows.Add(id, window);
            window.AddComponent(self.viewTypes[id]);
            window.Show();
        }

        /// <summary>
        /// The window leaves the open list before it closes, so what its closing triggers may open
        /// or close windows again.
        /// </summary>
        public static void CloseUI(this UIManage self, WindowId id)
        {
            if (self.showWindows.TryGetValue(id, out UIWindow window))
            {
                self.showWindows.Remove(id);
                window.Close();
            }
        }

        public static UIWindow Get(this UIManage self, WindowId id)
        {
            self.showWindows.TryGetValue(id, out UIWindow window);
            return window;
        }

        public static void CloseAllShowUI(this UIManage self)
        {
            foreach (WindowId id in self.showWindows.Keys.ToArray())
            {
                self.CloseUI(id);
            }
        }
    }

}
