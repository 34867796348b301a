// The start's scene table: for each scene the game loads, the objects that scene holds, as a scene file would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
            // The project's script execution order: the player reads its input before its controller moves it.
            Host.ExecutionOrder["vp_FPSPlayer"] = -100;
            if (s_Table.Count == 0) { AddMenus(); AddStore(); AddAdventure(); AddMultiplayer(); AddGame(); AddDemo(); }
            CopyData();
        }

        public static void Build(string name)
        {
            if (s_Table.TryGetValue(name, out Action build)) build();
            else Debug.LogError("The start has no scene named " + name);
        }

        // A click: the handler a button in the scene would call, by the object's name and the method's; "gui:TEXT"
        // clicks the immediate-mode button (GUI.Button) of that text.
        public static void Click(string objectDotMethod)
        {
            if (objectDotMethod.StartsWith("gui:")) { Host.PressGuiButton(objectDotMethod.Substring(4)); return; }
            int dot = objectDotMethod.LastIndexOf('.');
            string path = objectDotMethod.Substring(0, dot);
            GameObject go = Find(path);
            if (go == null) { Debug.LogError("No object " + path + " to click"); return; }
            go.SendMessage(objectDotMethod.Substring(dot + 1));
        }

        // An object by its path; "#k" in the path is the k-th child (rows of a list share one name).
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            int first = Array.FindIndex(parts, p => p.StartsWith("#"));
            if (first < 0) return GameObject.Find(path);
            GameObject go = GameObject.Find(string.Join("/", parts, 0, first));
            for (int i = first; i < parts.Length && go != null; i++)
            {
                Transform t = go.transform, next = null;
                if (!parts[i].StartsWith("#")) next = t.Find(parts[i]);
                else
                {
                    int k = int.Parse(parts[i].Substring(1));
                    if (k < t.childCount) next = t.GetChild(k);
                }
                go = next == null ? null : next.gameObject;
            }
            return go;
        }

        // ---------- what scene files hold: objects, components, prefabs ----------

        // A scene object, optionally under a parent, with the given components.
        public static GameObject Obj(string name, Transform parent = null, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        // A prefab: kept out of the scene; the game copies it with Instantiate.
        public static GameObject Prefab(string name, params Type[] components)
        {
            return Host.MakePrefab(new GameObject(name, components));
        }

        // A list row prefab: the row's script, its texts and images, and its highlight (hidden until chosen).
        static T Row<T>(string name, params Type[] more) where T : Component
        {
            GameObject go = Obj(name, null, more);
            T row = Blank(go.AddComponent<T>());
            FieldInfo highlight = typeof(T).GetField("highlight_obj");
            if (highlight != null)
            {
                GameObject h = Obj("highlight", go.transform);
                h.SetActive(false);
                highlight.SetValue(row, h);
            }
            Host.MakePrefab(go);
            return row;
        }

        // The one small helper for art and plain UI objects a scene file would set: every unset inspector field of
        // an asset type (sprite, texture, material, clip, mesh ...) gets a blank one, every unset plain UI field
        // (Text, Image, Slider, Toggle, InputField, Button, CanvasGroup ...) a blank child object holding it, and every
        // unset array of those an empty array.
        public static T Blank<T>(T component) where T : Component
        {
            for (Type t = component.GetType(); t != null && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(component);
                    if (v is UnityEngine.Object o ? o != null : v != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && (IsAsset(ft.GetElementType()) || IsPlainUi(ft.GetElementType())))
                        f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsAsset(ft))
                    {
                        UnityEngine.Object blank = ft == typeof(Texture) ? new Texture2D(1, 1) : ft == typeof(Material) ? new Material(Shader.Find("Standard")) : Resources.Load("blank_" + f.Name, ft);
                        if (blank != null) f.SetValue(component, blank);
                    }
                    else if (IsPlainUi(ft))
                        f.SetValue(component, Obj(f.Name, component.transform).AddComponent(ft));
                }
            return component;
        }

        static bool IsAsset(Type t)
        {
            return typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && t != typeof(UnityEngine.Object);
        }

        static bool IsPlainUi(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && t.Namespace == "UnityEngine.UI" || t == typeof(CanvasGroup) || t == typeof(AudioSource);
        }

        // The repository's data files (Data/StreamingAssets) go to the data root's StreamingAssets.
        static void CopyData()
        {
            Directory.CreateDirectory(Application.streamingAssetsPath);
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
