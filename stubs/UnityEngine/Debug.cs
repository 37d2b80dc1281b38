// Part of the plain stand-in for the Unity engine (Unity can't run here): Debug prints and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) => Emit(LogType.Log, message, "");
        /// <summary>
        /// Every context overload here ignores the context object, whereas Unity uses it to point
        /// at that object in the Editor console.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Emit(LogType.Warning, message, "");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Emit(LogType.Error, message, "");
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Emit(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        public static void LogException(Exception exception, Object context) => LogException(exception);

        static void Emit(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.Out.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.Raise(text, stackTrace, type);
        }
    }
}
