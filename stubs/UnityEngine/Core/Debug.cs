// Stand-in of the Unity engine: UnityEngine.Debug, writing the game's log to standard output. Not the engine.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // What the game logged as an error or exception since the start (tests read it).
        public static int errorCount;
        public static string lastError;
        public static event Action<string, string> logged;
        internal static void ClearListeners() { logged = null; }

        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (kind != "Log") { errorCount += kind == "Warning" ? 0 : 1; if (kind != "Warning") lastError = text; }
            lock (typeof(Debug)) Console.WriteLine(kind == "Log" ? text : kind + ": " + text);
            logged?.Invoke(kind, text);
        }

        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
    }
}
