// Stand-in of the Unity engine: what Object.Instantiate copies (a GameObject hierarchy, its components and their serialized fields). Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy for Instantiate in two passes. CopyTree first builds every new
    /// object and fills a map from each original object to its copy. CopyFields then writes each
    /// copied component's fields and swaps any reference to a mapped object for its copy. OnAttach
    /// and Host.ComponentAdded run for the new components only after the root is parented and
    /// placed. An original that is neither a GameObject nor a Component is copied by CloneAsset.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcRoot == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcRoot, null, map, pairs);
            root.m_Name = srcRoot.m_Name + "(Clone)";

            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

            Transform rt = root.m_Transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldSpace && !position.HasValue)
                {
                    rt.position = srcRoot.m_Transform.position;
                    rt.rotation = srcRoot.m_Transform.rotation;
                }
            }
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;

            foreach (KeyValuePair<Component, Component> p in pairs) if (!(p.Value is Transform)) p.Value.OnAttach();
            foreach (KeyValuePair<Component, Component> p in pairs) if (!(p.Value is Transform)) Host.ComponentAdded(p.Value);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform dstParent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.m_Name, true, new[] { src.m_Transform.GetType() });
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            Transform st = src.m_Transform, dt = dst.m_Transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            pairs.Add(new KeyValuePair<Component, Component>(st, dt));
            if (dstParent != null) { dt.m_Parent = dstParent; dstParent.m_Children.Add(dt); }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children)
                if (!child.m_Destroyed) CopyTree(child.m_GameObject, dt, map, pairs);
            return dst;
        }

        static bool IsCoreBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            for (Type t = src.GetType(); !IsCoreBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsLiteral || (!engine && !IsSerialized(f))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engine, 0));
                }
            }
        }

        // Unity serializes public and [SerializeField] fields of serializable types; the rest keep their initial values.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType, 0);
        }

        static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 3) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (IsSystem(t)) return false;
            if (t.IsValueType) return true;
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsSystem(Type t) { return t.Namespace != null && t.Namespace.StartsWith("System"); }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth)
        {
            // A null field stays null here, whereas Unity's serializer gives a serialized field of
            // array, List or [Serializable] class type an empty instance in the copy.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (v is Delegate d) return RemapDelegate(d, map);
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engine, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(CopyValue(e, map, engine, depth + 1));
                return copy;
            }
            if (IsSystem(t))
            {
                if (t.IsValueType) return v;
                ConstructorInfo fromEnumerable = t.IsGenericType ? FindCopyConstructor(t) : null;
                return fromEnumerable != null ? fromEnumerable.Invoke(new[] { v }) : v;
            }
            if (!t.IsValueType && !engine && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            if (!t.IsValueType && engine && t.Assembly != s_Engine && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object clone = RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Flags))
                    if (!f.IsStatic && !f.IsLiteral) f.SetValue(clone, CopyValue(f.GetValue(v), map, engine, depth + 1));
            return clone;
        }

        // A listener set on an object inside the copy calls the copy, as an inspector-set listener does.
        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object target && map.TryGetValue(target, out Object mapped))
                    p = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
                result = Delegate.Combine(result, p);
            }
            return result;
        }

        static ConstructorInfo FindCopyConstructor(Type t)
        {
            foreach (ConstructorInfo c in t.GetConstructors())
            {
                ParameterInfo[] ps = c.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(t) && ps[0].ParameterType != typeof(object)) return c;
            }
            return null;
        }

        // A copy of an asset (Mesh, Material, Texture ...): its arrays are copied, other references shared.
        static Object CloneAsset(Object original)
        {
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            for (Type t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    object v = f.GetValue(original);
                    if (v is Array a) v = a.Clone();
                    else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                        v = Activator.CreateInstance(v.GetType(), v);
                    f.SetValue(copy, v);
                }
            copy.m_InstanceId = Object.NextId();
            copy.m_Destroyed = false;
            copy.m_Name = original.m_Name + "(Clone)";
            return copy;
        }
    }
}
