// Stand-in of the Unity engine: the host loop that Unity's player runs (frames, lifecycle, coroutines, Invoke, Destroy, scene loads).
// The start (example/) and the tests drive it; nothing here is the game's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float DeltaTime = 1f / 60f;
        // Builds the objects of a scene by its name, as a scene file would (set by the start).
        public static Action<string> SceneBuilder;
        // The scenes in build order (Application.LoadLevel(int), loadedLevel).
        public static List<string> SceneNames = new List<string>();

        static string s_DataRoot;
        public static string DataRoot
        {
            get
            {
                if (s_DataRoot != null) return s_DataRoot;
                string env = Environment.GetEnvironmentVariable("FLEXI_DATA_ROOT");
                return Path.GetFullPath(string.IsNullOrEmpty(env) ? "flexi_data" : env);
            }
            set { s_DataRoot = value; PlayerPrefs.Unload(); }
        }

        internal static string s_LoadedScene = "";
        internal static bool s_QuitRequested;
        public static bool QuitRequested { get { return s_QuitRequested; } }

        internal static event Action BeforeFixedUpdate, AfterFixedUpdate, BeforeUpdate, AfterUpdate, EndOfFrame;
        // Engine parts clear their static state here (Host.Reset, for tests).
        internal static event Action Resetting;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
        // the engine's behaviours that act on waking (AudioSource) not yet awake: they wake when first active and enabled
        static readonly List<Behaviour> s_Sleeping = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> s_TimedDestroys = new List<KeyValuePair<float, Object>>();
        static int s_BuildDepth;
        static bool s_InFrame;
        static string s_PendingScene;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time, rate;
        }

        // ---------- the frame ----------

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOne();
        }

        static void StepOne()
        {
            s_InFrame = true;
            Time.fixedDeltaTime = DeltaTime;
            Time.s_FrameCount++;
            Time.s_Time += DeltaTime * Time.timeScale;
            Time.s_Unscaled += DeltaTime;
            Input.BeginFrame();
            BeforeFixedUpdate?.Invoke();
            // FixedUpdate runs exactly once each frame here, with fixedDeltaTime set equal to
            // DeltaTime, and it still runs while timeScale is 0. Unity runs it zero or more times
            // a frame on its own fixed timestep, and not at all while timeScale is 0.
            CallAll("FixedUpdate");
            AfterFixedUpdate?.Invoke();
            BeforeUpdate?.Invoke();
            // Start runs after FixedUpdate in this loop, and CallAll skips scripts that have not
            // started, so a new script's first FixedUpdate comes a frame after its Start. In
            // Unity, Start comes before a script's first FixedUpdate.
            RunStarts();
            CallAll("Update");
            TickCoroutines(false);
            TickInvokes();
            AfterUpdate?.Invoke();
            CallAll("LateUpdate");
            // OnGUI is called once per frame here. Unity calls it several times a frame, once for
            // each GUI event such as layout, repaint and input.
            CallAll("OnGUI");
            if (GUI.s_Pressed != null) { Debug.LogError("No GUI button " + GUI.s_Pressed + " to press"); GUI.s_Pressed = null; }
            TickCoroutines(true);
            EndOfFrame?.Invoke();
            ProcessDestroys();
            s_InFrame = false;
            if (s_PendingScene != null) { string n = s_PendingScene; s_PendingScene = null; LoadScene(n); }
        }

        // The project's script execution order (a project setting the start fills): scripts by class name, lower first.
        public static readonly Dictionary<string, int> ExecutionOrder = new Dictionary<string, int>();

        static MonoBehaviour[] Ordered(IEnumerable<MonoBehaviour> behaviours)
        {
            if (ExecutionOrder.Count == 0) return behaviours.ToArray();
            return behaviours.OrderBy(mb => ExecutionOrder.TryGetValue(mb.GetType().Name, out int o) ? o : 0).ToArray();
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Ordered(s_Behaviours))
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy && Messages.Has(mb.GetType(), message))
                    Messages.Lifecycle(mb, message);
        }

        static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = Ordered(s_PendingStart);
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    Messages.Lifecycle(mb, "Start");
                }
            }
        }

        // ---------- objects and lifecycle ----------

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.Where(g => !g.m_Destroyed).ToArray();
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_IsPrefab) return;
            if (!(c is MonoBehaviour mb))
            {
                if (c is AudioSource b) { s_Sleeping.Add(b); WakeEngineBehaviours(); }
                return;
            }
            s_Behaviours.Add(mb);
            if (c.m_GameObject.activeInHierarchy) Activate(mb);
        }

        static void WakeEngineBehaviours()
        {
            if (s_BuildDepth > 0) return;
            foreach (Behaviour b in s_Sleeping.ToArray())
                if (b.m_Destroyed || b.isActiveAndEnabled) { s_Sleeping.Remove(b); if (!b.m_Destroyed) b.EngineAwake(); }
        }

        static void Activate(MonoBehaviour mb)
        {
            if (s_BuildDepth > 0) { if (!s_Deferred.Contains(mb)) s_Deferred.Add(mb); return; }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Lifecycle(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnabledCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnabledCalled = true;
                Messages.Lifecycle(mb, "OnEnable");
                if (!mb.m_Started) s_PendingStart.Add(mb);
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.m_EnabledCalled) return;
            mb.m_EnabledCalled = false;
            Messages.Lifecycle(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (go.m_IsPrefab) return;
            if (active) WakeEngineBehaviours();
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (active) Activate(mb);
                else { Deactivate(mb); StopCoroutines(mb, x => true); }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) HierarchyActiveChanged(child.m_GameObject, active);
        }

        internal static void BehaviourEnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled) WakeEngineBehaviours();
            if (!(b is MonoBehaviour mb) || mb.m_GameObject == null || mb.m_GameObject.m_IsPrefab) return;
            if (!mb.m_GameObject.activeInHierarchy) return;
            if (enabled) Activate(mb); else Deactivate(mb);
        }

        // Builds objects the way a scene load does: Awake and OnEnable run once all of them exist.
        public static void Build(Action build)
        {
            s_BuildDepth++;
            try { build(); }
            finally { s_BuildDepth--; }
            if (s_BuildDepth > 0) return;
            WakeEngineBehaviours();
            MonoBehaviour[] deferred = s_Deferred.ToArray();
            s_Deferred.Clear();
            // Deferred scripts wake in the order they were added, and ExecutionOrder is not
            // applied. In Unity, the script execution order also orders Awake and OnEnable during
            // a scene load.
            foreach (MonoBehaviour mb in deferred) Activate(mb);
        }

        // Makes a GameObject a prefab: an asset outside the scene that Instantiate copies; no lifecycle, not found by Find.
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                GameObject g = t.m_GameObject;
                g.m_IsPrefab = true;
                s_Objects.Remove(g);
                s_Sleeping.RemoveAll(b => b.m_GameObject == g);
                foreach (Component c in g.m_Components)
                    if (c is MonoBehaviour mb) { s_Behaviours.Remove(mb); s_Deferred.Remove(mb); s_PendingStart.Remove(mb); }
            }
            return go;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0f) { if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj); }
            else s_TimedDestroys.Add(new KeyValuePair<float, Object>(Time.s_Time + t, obj));
        }

        static void ProcessDestroys()
        {
            for (int i = s_TimedDestroys.Count - 1; i >= 0; i--)
                if (s_TimedDestroys[i].Key <= Time.s_Time) { s_DestroyQueue.Add(s_TimedDestroys[i].Value); s_TimedDestroys.RemoveAt(i); }
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyNow(child.m_GameObject);
                // As Unity: every script of the object is disabled, then destroyed, before its components go.
                if (!go.m_IsPrefab)
                {
                    foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour mb && !mb.m_Destroyed) Deactivate(mb);
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) { mb.m_Awoken = false; Messages.Lifecycle(mb, "OnDestroy"); }
                }
                foreach (Component c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
                Transform p = go.m_Transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Destroyed = true;
                go.m_Transform.OnDetach();
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.m_GameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.m_GameObject.m_IsPrefab)
                {
                    Deactivate(mb);
                    if (mb.m_Awoken) Messages.Lifecycle(mb, "OnDestroy");
                }
                StopCoroutines(mb, x => true);
                s_Invokes.RemoveAll(e => e.owner == mb);
                s_Behaviours.Remove(mb);
            }
            c.OnDetach();
            c.m_Destroyed = true;
            c.m_GameObject.m_Components.Remove(c);
        }

        // ---------- coroutines and Invoke ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.m_Wait = null;
            c.m_LastFrame = Time.s_FrameCount;
            while (c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.m_Stack.Clear(); break; }
                if (c.m_Done) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is Coroutine)) { c.m_Stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) c.m_Wait = Time.s_Time + w.m_Seconds;
                else c.m_Wait = cur;
                return;
            }
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        static void TickCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                MonoBehaviour owner = c.m_Owner;
                if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
                object w = c.m_Wait;
                if (endOfFrame != (w is WaitForEndOfFrame)) continue;
                if (c.m_LastFrame == Time.s_FrameCount && !endOfFrame) continue;
                if (w is float until && until > Time.s_Time) continue;
                if (w is Coroutine other && !other.m_Done) continue;
                Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == owner && which(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.s_Time + time, rate = rate });
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.owner == owner && e.method == method);
        }

        static void TickInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.time > Time.s_Time || !e.owner.m_GameObject.activeInHierarchy || !s_Invokes.Contains(e)) continue;
                if (e.rate > 0f) e.time += e.rate; else s_Invokes.Remove(e);
                if (!Messages.Call(e.owner, e.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }

        // ---------- scenes ----------

        internal static int SceneIndex(string name) { return SceneNames.IndexOf(name); }

        internal static void RequestScene(string name)
        {
            if (s_InFrame) s_PendingScene = name;
            else LoadScene(name);
        }

        // Loads a scene now: destroys what DontDestroyOnLoad does not keep, builds the new scene, calls OnLevelWasLoaded.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            s_LoadedScene = name;
            Debug.Log("Loading scene " + name);
            Build(() => SceneBuilder?.Invoke(name));
            // A name missing from SceneNames still builds here and passes -1 to OnLevelWasLoaded.
            // Unity logs an error and does not load a scene that is not in the build settings.
            int index = SceneIndex(name);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.isActiveAndEnabled && Messages.Has(mb.GetType(), "OnLevelWasLoaded"))
                    Messages.Call(mb, "OnLevelWasLoaded", index, true);
        }

        // ---------- input (what the host presses) ----------

        public static void PressKey(KeyCode key) { Input.s_PendingDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.s_PendingUp.Add(key); }
        public static void PressKey(string name) { PressKey(Input.KeyFromName(name)); }
        public static void TypeText(string text) { Input.s_PendingString += text; }
        public static void SetMouseButton(int button, bool down) { if (down) PressKey(KeyCode.Mouse0 + button); else ReleaseKey(KeyCode.Mouse0 + button); }
        public static void SetAxis(string axisName, float value) { Input.s_Axes[axisName] = value; }
        // A click on an immediate-mode button (GUI.Button) by its text: it answers true in the next OnGUI pass.
        public static void PressGuiButton(string text) { GUI.s_Pressed = text; }

        // The player quits: OnApplicationQuit on the scripts, then PlayerPrefs are written, as Unity does on quit.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && Messages.Has(mb.GetType(), "OnApplicationQuit")) Messages.Lifecycle(mb, "OnApplicationQuit");
            // Quit stops after saving: objects stay, so no OnDisable or OnDestroy follows. A Unity
            // player, after OnApplicationQuit, tears the scene down and calls them.
            PlayerPrefs.Save();
        }

        // ---------- tests ----------

        // Destroys every object and clears the engine's state (time, input, random numbers, settings cache, queues).
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_PendingStart.Clear(); s_Deferred.Clear(); s_Sleeping.Clear();
            s_Coroutines.Clear(); s_Invokes.Clear(); s_DestroyQueue.Clear(); s_TimedDestroys.Clear();
            s_PendingScene = null; s_LoadedScene = ""; s_QuitRequested = false; s_BuildDepth = 0; ExecutionOrder.Clear();
            Time.s_Time = 0f; Time.s_Unscaled = 0f; Time.s_FrameCount = 0; Time.timeScale = 1f;
            Random.Reset();
            Input.Clear();
            GUI.s_Pressed = null;
            PlayerPrefs.Unload();
            Debug.errorCount = 0; Debug.lastError = null; Debug.ClearListeners();
            Resetting?.Invoke();
        }

        // ---------- helpers for the engine's parts ----------

        internal static bool TypeNameMatches(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }

        internal static T[] Cast<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++) result[i] = (T)(object)components[i];
            return result;
        }

        // A blank object of the asked type (Resources.Load: the art is absent).
        internal static Object Placeholder(Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return MakePrefab(new GameObject("placeholder"));
            if (typeof(Component).IsAssignableFrom(type))
                return MakePrefab(new GameObject("placeholder")).AddComponent(type);
            ConstructorInfo empty = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (empty != null) return (Object)empty.Invoke(null);
            ConstructorInfo wh = type.GetConstructor(new[] { typeof(int), typeof(int) });
            if (wh != null) return (Object)wh.Invoke(new object[] { 1, 1 });
            return null;
        }
    }
}
