// Stand-in for Unity's UnityEngine.Mathf (engine not available here): the float helpers used.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }
}
