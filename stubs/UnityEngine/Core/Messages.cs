// Stand-in of the Unity engine: how the engine finds and calls script methods by name (messages, lifecycle). Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        // All methods of that name on the type and its bases (most derived first), taking 0 or 1 parameter.
        internal static MethodInfo[] Find(Type type, string name)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                            && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() && SameParams(x, m)))
                            list.Add(m);
                found = list.ToArray();
                s_Cache[(type, name)] = found;
                return found;
            }
        }

        static bool SameParams(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }

        static MethodInfo Pick(MethodInfo[] methods, object value, bool hasValue)
        {
            MethodInfo zero = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    if (hasValue && (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))) return m;
                    if (!hasValue && ps[0].IsOptional) return m;
                }
                else if (zero == null) zero = m;
            }
            return zero;
        }

        // Calls the method on one script; returns whether it had one. A method returning IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value, hasValue);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { hasValue ? value : Type.Missing };
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (result is IEnumerator routine && m.ReturnType != typeof(void)) target.StartCoroutine(routine);
            return true;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    any |= Call(mb, name, value, value != null);
            return any;
        }

        internal static IEnumerator InvokeForEnumerator(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value, value != null);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return m.Invoke(target, args) as IEnumerator;
        }

        // Lifecycle: calls a parameterless message if the script has one; exceptions are logged as Unity does.
        internal static void Lifecycle(MonoBehaviour target, string name)
        {
            MethodInfo m = null;
            foreach (MethodInfo x in Find(target.GetType(), name))
                if (x.GetParameters().Length == 0) { m = x; break; }
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, null);
                // Any parameterless lifecycle message that returns IEnumerator runs as a coroutine
                // here, including Awake and Update. Unity accepts a coroutine for Start but
                // reports a script error for Awake, Update, FixedUpdate and LateUpdate.
                if (result is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static bool Has(Type type, string name) { return Find(type, name).Length > 0; }
    }
}
