// Stand-in for Unity's UnityEngine.Input (engine not available here): no pointer; a test may press a button.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // Buttons a test marks as pressed down this frame.
        internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();

        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
    }
}
