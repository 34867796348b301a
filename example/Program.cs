// The start: does the host's part of a Unity player. It loads the scene named on the command line
// (default menu_home) through the scene table, presses the given keys, clicks the given handlers and steps frames.
// Usage: dotnet run --project example -- [scene] [--frames N] [--press KEY] [--click Object.method] [game arguments]
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "menu_home";
            int frames = 300;
            List<string> clicks = new List<string>();
            List<string> presses = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames") frames = int.Parse(args[++i]);
                else if (args[i] == "--press") presses.Add(args[++i]);
                else if (args[i] == "--click") clicks.Add(args[++i]);
                else if (args[i].StartsWith("-")) i++; // a game argument and its value, read by the game itself
                else scene = args[i];
            }
            Scenes.Install();
            Host.LoadScene(scene);
            foreach (string key in presses) Host.PressKey(key);
            Host.Step(1);
            foreach (string click in clicks)
            {
                Scenes.Click(click);
                Host.Step(1);
            }
            for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Step(1);
            Host.Quit();
            return 0;
        }
    }
}
