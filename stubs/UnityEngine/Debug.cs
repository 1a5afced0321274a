// Stand-in for Unity's UnityEngine.Debug (engine not available here): writes to standard error
// and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Messages go to standard error with a type prefix. Log and LogWarning pass an empty stack
    /// trace, and every context argument is ignored.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, string msg, string stack)
        {
            string head = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(head + msg);
            Application.RaiseLog(msg, stack, type);
        }
        static string Trace() => new System.Diagnostics.StackTrace(2, true).ToString();
        static string Str(object m) => m?.ToString() ?? "Null";
        public static void Log(object message) => Write(LogType.Log, Str(message), "");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write(LogType.Warning, Str(message), "");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, Str(message), Trace());
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
        public static void LogException(Exception e, Object context) => LogException(e);
    }
}
