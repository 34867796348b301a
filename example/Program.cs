// The start: does the host's part of a Unity player. It loads the scene named on the command line
// (default menu_home) through the scene table, then takes the other options in order: --press holds a key,
// --click calls a button's handler (gui:TEXT clicks the immediate-mode button of that text), --type types text (into
// the active input field), --frames steps frames
// (300 at the end when no --frames is given). While a server or a client runs, frames follow the clock (60 a second,
// Host.DeltaTime each), so processes share game time.
// Usage: dotnet run --project example -- [scene] [--frames N] [--press KEY] [--click Object.method|gui:TEXT] [--type TEXT] [game arguments]
// (the scene comes first; game arguments such as -port 7777 -nog may stand anywhere after it).
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "menu_home";
            List<KeyValuePair<string, string>> actions = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" || args[i] == "--press" || args[i] == "--click" || args[i] == "--type") actions.Add(new KeyValuePair<string, string>(args[i], args[++i]));
                else if (i == 0 && !args[i].StartsWith("-")) scene = args[i];
                // anything else is a game argument, read by the game itself (Environment.GetCommandLineArgs)
            }
            if (!actions.Exists(a => a.Key == "--frames")) actions.Add(new KeyValuePair<string, string>("--frames", "300"));
            // A room's server started by its creator (Barebones' spawner, -bmStartSpawned) ends with it: its input closes.
            if (System.Array.IndexOf(args, "-bmStartSpawned") >= 0) new Thread(() => { System.Console.In.ReadToEnd(); s_CreatorGone = true; }) { IsBackground = true }.Start();
            Scenes.Install();
            Host.LoadScene(scene);
            Host.Step(1);
            foreach (KeyValuePair<string, string> action in actions)
            {
                if (Host.QuitRequested || s_CreatorGone) break;
                if (action.Key == "--press") Host.PressKey(action.Value);
                else if (action.Key == "--click") { Scenes.Click(action.Value); Step(); }
                else if (action.Key == "--type") { Host.TypeText(action.Value); Step(); }
                else for (int n = int.Parse(action.Value); n > 0 && !Host.QuitRequested && !s_CreatorGone; n--) Step();
            }
            Host.Quit();
            return 0;
        }

        static volatile bool s_CreatorGone;
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_NextFrame;

        // One frame; on the network it waits for the frame's time on the clock (a late frame is caught up).
        static void Step()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            if (!NetworkServer.active && !NetworkClient.active) s_NextFrame = now;
            else if (s_NextFrame > now) Thread.Sleep(System.TimeSpan.FromSeconds(s_NextFrame - now));
            s_NextFrame += Host.DeltaTime;
            Host.Step(1);
        }
    }
}
