// The start's scene table: for each scene the game loads, the objects that scene holds, as a scene file would.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        public static readonly string[] Names =
        {
            "menu_home", "menu_player_name", "menu_map", "menu_stage_select", "menu_setting", "menu_store", "menu_lobby",
            "multiplayer_menu", "menu_dedicated_server", "fm_file_menu", "ugui_adventure", "ugui_stats", "flexi_cinput", "loading", "flexitest"
        };

        static readonly Dictionary<string, Action> s_Table = new Dictionary<string, Action>();

        // Sets the host's scene builder to this table and the data root's StreamingAssets from the repository.
        public static void Install()
        {
            Host.SceneNames = new List<string>(Names);
            Host.SceneBuilder = Build;
            CopyData();
        }

        public static void Build(string name)
        {
            if (s_Table.TryGetValue(name, out Action build)) build();
            else Debug.LogError("The start has no scene named " + name);
        }

        // A click: the handler a button in the scene would call, by the object's name and the method's.
        public static void Click(string objectDotMethod)
        {
            int dot = objectDotMethod.LastIndexOf('.');
            GameObject go = GameObject.Find(objectDotMethod.Substring(0, dot));
            if (go == null) { Debug.LogError("No object " + objectDotMethod.Substring(0, dot) + " to click"); return; }
            go.SendMessage(objectDotMethod.Substring(dot + 1));
        }

        // The repository's data files (Data/StreamingAssets) go to the data root's StreamingAssets.
        static void CopyData()
        {
            string src = Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets");
            if (!Directory.Exists(src)) return;
            foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                string dst = Path.Combine(Application.streamingAssetsPath, Path.GetRelativePath(src, file));
                if (File.Exists(dst)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(dst));
                File.Copy(file, dst);
            }
        }
    }
}
