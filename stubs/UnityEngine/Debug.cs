// Stand-in for Unity's UnityEngine.Debug (engine not available here): writes to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);

        public static void LogError(object message) => Write(message, LogType.Error);

        internal static void LogException(Exception exception) => Write(exception, LogType.Exception);

        static void Write(object message, LogType type)
        {
            var text = message?.ToString() ?? "Null";
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine("Error: " + text);
            // For an exception the stack-trace argument repeats the whole message text, unlike
            // Unity.
            Application.RaiseLog(text, type == LogType.Exception ? text : Environment.StackTrace, type);
        }
    }
}
