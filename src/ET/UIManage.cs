using System;
using System.Collections.Generic;

namespace ET
{
    /// <summary>
    /// Opens and closes the screens. Each WindowId has at most one open UIWindow, and viewTypes
    /// maps each WindowId to the view class marked with its [UIView].
    /// </summary>
    [ComponentOf(typeof(Scene))]
    public class UIManage : Entity, IAwake, ILoad
    {
        [StaticField]
        public static UIManage Instance;

        public Dictionary<WindowId, UIWindow> showWindows = new Dictionary<WindowId, UIWindow>();

        public Dictionary<WindowId, Type> viewTypes = new Dictionary<WindowId, Type>();
    }
}
