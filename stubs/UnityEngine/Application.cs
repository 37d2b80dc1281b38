// Part of the plain stand-in for the Unity engine (Unity can't run here): Application.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static bool isQuitRequested { get; set; }
        /// <summary>
        /// Quit only sets isQuitRequested and the program keeps running, whereas a Unity player
        /// would close.
        /// </summary>
        public static void Quit() => isQuitRequested = true;
        // no browser here: the address is logged
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FarmSafety") : p;
            }
        }

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null) return;
            foreach (LogCallback h in handlers.GetInvocationList())
                try { h(condition, stackTrace, type); } catch (Exception) { }
        }
    }
}
