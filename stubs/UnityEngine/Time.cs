// Stand-in for Unity's UnityEngine.Time (engine not available here): the simulated clock that Engine.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => time;
    }
}
