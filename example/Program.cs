// The start: does the host's part of a Unity player. It loads the scene named on the command line
// (default menu_home) through the scene table, then takes the other options in order: --press holds a key,
// --click calls a button's handler (gui:TEXT clicks the immediate-mode button of that text), --frames steps
// frames (300 at the end when no --frames is given).
// Usage: dotnet run --project example -- [scene] [--frames N] [--press KEY] [--click Object.method|gui:TEXT] [game arguments]
// (the scene comes first; game arguments such as -port 7777 -nog may stand anywhere after it).
using System.Collections.Generic;
using UnityEngine;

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
                if (args[i] == "--frames" || args[i] == "--press" || args[i] == "--click") actions.Add(new KeyValuePair<string, string>(args[i], args[++i]));
                else if (i == 0 && !args[i].StartsWith("-")) scene = args[i];
                // anything else is a game argument, read by the game itself (Environment.GetCommandLineArgs)
            }
            if (!actions.Exists(a => a.Key == "--frames")) actions.Add(new KeyValuePair<string, string>("--frames", "300"));
            Scenes.Install();
            Host.LoadScene(scene);
            Host.Step(1);
            foreach (KeyValuePair<string, string> action in actions)
            {
                if (Host.QuitRequested) break;
                if (action.Key == "--press") Host.PressKey(action.Value);
                else if (action.Key == "--click") { Scenes.Click(action.Value); Host.Step(1); }
                else for (int n = int.Parse(action.Value); n > 0 && !Host.QuitRequested; n--) Host.Step(1);
            }
            Host.Quit();
            return 0;
        }
    }
}
