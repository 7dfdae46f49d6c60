// Stand-in for Unity's UnityEngine.Time (engine not available here): the simulated clock that Engine.Frame advances.
namespace UnityEngine
{
    internal static class Time
    {
        internal static float time { get; set; }
        internal static float deltaTime { get; set; }
    }
}
