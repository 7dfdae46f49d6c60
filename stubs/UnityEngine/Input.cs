// Stand-in for Unity's UnityEngine.Input (engine not available here): there is no pointer, so no button is ever pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => false;
    }
}
