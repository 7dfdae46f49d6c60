// Stand-in for Unity's UnityEngine.Application (engine not available here): paths, identity, platform and the log event.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, tvOS = 31 }

    public enum ThreadPriority { BelowNormal = 1, Normal = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// Identifier and version are fixed here; in Unity they come from the player settings.
        /// </summary>
        public static string identifier => "com.example.blackjack";

        public static string version => "1.0";

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
    }
}
