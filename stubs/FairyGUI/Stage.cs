// Stand-in for FairyGUI's Stage (library not available here): only its touch-begin event, fired by GRoot.Tap.
using UnityEngine;

namespace FairyGUI
{
    public class Stage
    {
        public static Stage inst { get; } = new Stage();

        public EventListener onTouchBegin { get; }

        static Stage()
        {
            Engine.OnReset += () => inst.onTouchBegin.Clear();
        }

        Stage()
        {
            onTouchBegin = new EventListener();
        }
    }
}
