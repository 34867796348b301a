// Stand-in of the Unity engine: UnityEngine.Application (platform, data folders, scene loading). Not the engine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // All three folders live under one data root: FLEXI_DATA_ROOT, else ./flexi_data.
        public static string dataPath { get { return Path.Combine(Host.DataRoot, "Data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Path.Combine(Host.DataRoot, "persistent"); } }

        public static string loadedLevelName { get { return Host.s_LoadedScene; } }

        public static void LoadLevel(string name) { Host.RequestScene(name); }

        public static void Quit() { Host.s_QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
