/*
 * Gives the running app's version string, read from Unity's Application.version.
 */
using UnityEngine;

namespace ET
{
    public static class NativeExtern
    {
        public static string appVersion => Application.version;
    }
}
