using FairyGUI;

namespace ET
{
    public static class FairyEvents
    {
        /// <summary>
        /// The stage's touch-begin listener: it fires on every touch, before the touched object's
        /// own click.
        /// </summary>
        public static EventListener StageTouchBegin => Stage.inst.onTouchBegin;
    }
}
