// Stand-in of the Unity engine: UnityEngine.Input, reading the state that the host (the start or a test) sets through Host. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_PendingUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static string s_PendingString = "";
        static string s_String = "";

        // The characters the host typed since the last frame.
        public static string inputString { get { return s_String; } }

        // Called by Host at the start of each frame: presses and releases since the last frame take effect.
        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            foreach (KeyCode k in s_PendingDown) { if (s_Held.Add(k)) s_Down.Add(k); }
            foreach (KeyCode k in s_PendingUp) { if (s_Held.Remove(k)) s_Up.Add(k); }
            s_PendingDown.Clear(); s_PendingUp.Clear();
            s_String = s_PendingString; s_PendingString = "";
        }

        internal static void Clear()
        {
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_PendingDown.Clear(); s_PendingUp.Clear(); s_Axes.Clear();
            s_String = s_PendingString = "";
        }

        // Unity's key names: "a", "space", "left shift", "up", "mouse 0", "[1]" ...
        public static KeyCode KeyFromName(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "[": return KeyCode.LeftBracket;
                case "]": return KeyCode.RightBracket;
            }
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        // An axis the host set; else "Horizontal"/"Vertical" from the arrow keys and WASD, as Unity's input manager maps them.
        public static float GetAxisRaw(string axisName)
        {
            if (s_Axes.TryGetValue(axisName, out float v)) return v;
            if (axisName == "Horizontal") return Dir(KeyCode.D, KeyCode.RightArrow) - Dir(KeyCode.A, KeyCode.LeftArrow);
            if (axisName == "Vertical") return Dir(KeyCode.W, KeyCode.UpArrow) - Dir(KeyCode.S, KeyCode.DownArrow);
            return 0f;
        }

        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        static float Dir(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
    }
}
