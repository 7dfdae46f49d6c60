/*
 * Runs UIWindow's lifecycle. Awake stores the show data and the FairyGUI object and caches the
 * object as a component. Show stretches it to full screen and attaches it to GRoot, and Close
 * disposes both the FairyGUI object and the entity.
 */
using FairyGUI;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UIWindowAwakeSystem : AwakeSystem<UIWindow,GObject, ShowWindowData>
    {
        protected override void Awake(UIWindow self, GObject gobject, ShowWindowData data)
        {
            UIWindowSystem.Awake(self, gobject, data);
        }
    }


    [FriendOf(typeof(UIWindow))]
    public static class UIWindowSystem
    {
        public static void Awake(this UIWindow self,GObject gobject,ShowWindowData data)
        {
            self.showData = data;
            self.mGObject = gobject;
            // asCom yields null for an object that isn't a GComponent, and the null-conditional
            // keeps a null object from throwing, so mPanel can be null.
            self.mPanel = self.mGObject?.asCom;
        }

        public static void Show(this UIWindow self)
        {
            self.mGObject?.asCom.MakeFullScreen();
            GRoot.inst.AddChild(self.mGObject);
        }

        public static void Close(this UIWindow self)
        {
            // The FairyGUI object is disposed first, which takes it off the stage before the
            // entity itself is disposed.
            self.mGObject?.Dispose();
            self.Dispose();
        }
    }
}
