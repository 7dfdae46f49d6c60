/*
 * Defines UIWindow, a child of UIManage that wraps one FairyGUI object for a WindowId together
 * with the data passed to ShowUI. Two small data holders are defined alongside it.
 */
using FairyGUI;

namespace ET
{
    [ChildOf(typeof(UIManage))]
    public class UIWindow : Entity, IAwake<GObject, ShowWindowData>
    {
        public WindowId WindowId;
        public GObject mGObject;

        public GComponent mPanel;
        public ShowWindowData showData;
    }

    public class WindowCoreData
    {
        public UIWindowType windowType;
    }

    public class ShowWindowData
    {
        public object data;
    }
}
