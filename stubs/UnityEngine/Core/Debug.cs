// Stand-in of the Unity engine: UnityEngine.Debug, writing the game's log to standard output. Not the engine.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // What the game logged as an error or exception since the start (tests read it).
        public static int errorCount;
        public static string lastError;
        public static bool isDebugBuild = true;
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
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception", exception); }
        public static void Assert(bool condition) { if (!condition) Write("Error", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error", message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
    }
}
