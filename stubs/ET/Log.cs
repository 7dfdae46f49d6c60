// Stand-in for the ET framework's Log, ETLogger and ILog, with UnityLogger writing to the engine's Debug (library not available here).
using System;

namespace ET
{
    public interface ILog
    {
        void Debug(string message);
        void Error(string message);
    }

    public class UnityLogger : ILog
    {
        public void Debug(string message) => UnityEngine.Debug.Log(message);
        public void Error(string message) => UnityEngine.Debug.LogError(message);
    }

    public class ETLogger : Singleton<ETLogger>
    {
        public ILog ILog { get; set; }
    }

    public static class Log
    {
        static readonly ILog fallback = new UnityLogger();

        // Before the world starts and after it closes, messages still go to the engine's log.
        static ILog Logger => ETLogger.Instance?.ILog ?? fallback;

        public static void Debug(string message) => Logger.Debug(message);
        public static void Error(string message) => Logger.Error(message);
        public static void Error(Exception e) => Logger.Error(e.ToString());
    }
}
