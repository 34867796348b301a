// Stand-in of the Unity engine: Screen (a fixed size; nothing is drawn), Resources (blank placeholders: the art is absent), LayerMask. Not the engine.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool lockCursor;
    }

    public static class Resources
    {
        // Art is not in the repository: each load answers a blank placeholder of the asked type.
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object o = Host.Placeholder(systemTypeInstance);
            if (o != null) o.name = name;
            return o;
        }

        // A folder's art: a sheet of LoadAllCount blank placeholders of the asked type.
        const int LoadAllCount = 16;

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            Object[] all = new Object[LoadAllCount];
            for (int i = 0; i < all.Length; i++) all[i] = Load(path + "_" + i, systemTypeInstance);
            return all;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
    }
}
