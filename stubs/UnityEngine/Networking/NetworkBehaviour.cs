// Stand-in of the Unity engine: UnityEngine.Networking.NetworkBehaviour (a script on a networked object). There is no
// weaver: its part is done here by reflection on the attributes. A [SyncVar] field changed on the server is found by
// comparing each frame and goes out as UNet's would; a [Command], [ClientRpc] or [TargetRpc] method starts with one
// hand-off line, `if (HandOff(nameof(Method), args...)) return;`, that sends the call where it runs. Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, FieldInfo[]> s_SyncFields = new Dictionary<Type, FieldInfo[]>();
        // The call that came over the network and is now run here (its hand-off lets it through once).
        static NetworkBehaviour s_IncomingTarget;
        static string s_IncomingMethod;

        internal uint m_SyncVarDirtyBits;
        object[] m_SentValues;
        NetworkIdentity m_MyView;

        NetworkIdentity myView
        {
            get
            {
                if (m_MyView == null) m_MyView = GetComponent<NetworkIdentity>();
                return m_MyView;
            }
        }

        public bool isServer { get { return myView != null && myView.isServer; } }
        public NetworkInstanceId netId { get { return myView != null ? myView.netId : new NetworkInstanceId(0); } }
        public NetworkConnection connectionToClient { get { return myView != null ? myView.connectionToClient : null; } }

        protected uint syncVarDirtyBits { get { return m_SyncVarDirtyBits; } }

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (!EqualityComparer<T>.Default.Equals(value, fieldValue)) SetDirtyBit(dirtyBit);
            fieldValue = value;
        }

        public void SetDirtyBit(uint dirtyBit) { m_SyncVarDirtyBits |= dirtyBit; }

        public void ClearAllDirtyBits() { m_SyncVarDirtyBits = 0; }

        // The spawn message carries OnSerialize(writer, true) of each behaviour; changed SyncVars carry OnSerialize(writer, false).
        // As the weaver writes them: every SyncVar at spawn, later the dirty mask and the changed ones.
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            FieldInfo[] fields = SyncFields();
            if (fields.Length == 0) return false;
            if (!initialState) writer.WritePackedUInt32(m_SyncVarDirtyBits);
            for (int i = 0; i < fields.Length; i++)
                if (initialState || (m_SyncVarDirtyBits & (1u << i)) != 0) WriteValue(writer, fields[i].FieldType, fields[i].GetValue(this));
            return true;
        }

        // A change runs the field's hook with the new value instead of setting it (the hook sets it), as in UNet.
        public virtual void OnDeserialize(NetworkReader reader, bool initialState)
        {
            FieldInfo[] fields = SyncFields();
            if (fields.Length == 0) return;
            uint bits = initialState ? uint.MaxValue : reader.ReadPackedUInt32();
            for (int i = 0; i < fields.Length; i++)
            {
                if ((bits & (1u << i)) == 0) continue;
                object value = ReadValue(reader, fields[i].FieldType);
                string hook = fields[i].GetCustomAttribute<SyncVarAttribute>().hook;
                if (initialState || string.IsNullOrEmpty(hook)) fields[i].SetValue(this, value);
                else GetType().GetMethod(hook, Members).Invoke(this, new object[] { value });
            }
        }

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }

        internal override void OnAttach()
        {
            m_SyncVarDirtyBits = 0;
            m_SentValues = null;
        }

        // ---------- SyncVars ----------

        // This class's SyncVar fields, base classes first; none when the class serializes itself (weaver output kept in the code).
        FieldInfo[] SyncFields()
        {
            Type type = GetType();
            FieldInfo[] fields;
            if (s_SyncFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            if (type.GetMethod("OnSerialize").DeclaringType == typeof(NetworkBehaviour))
                for (Type t = type; t != typeof(NetworkBehaviour); t = t.BaseType)
                    list.InsertRange(0, Array.FindAll(t.GetFields(Members | BindingFlags.DeclaredOnly), f => f.IsDefined(typeof(SyncVarAttribute))));
            return s_SyncFields[type] = list.ToArray();
        }

        // On the server, once a frame: each SyncVar that differs from what was last sent gets its dirty bit (the first
        // call, at spawn, only notes the values).
        internal void CheckSyncVars()
        {
            FieldInfo[] fields = SyncFields();
            bool first = m_SentValues == null;
            if (first) m_SentValues = new object[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                object value = fields[i].GetValue(this);
                if (!first && Equals(value, m_SentValues[i])) continue;
                m_SentValues[i] = value;
                if (!first) m_SyncVarDirtyBits |= 1u << i;
            }
        }

        // ---------- Commands and rpcs ----------

        // The weaver's hand-off at the top of a [Command], [ClientRpc] or [TargetRpc] method: true when the body is not
        // to run here. Without a network it is a plain call. A Command runs at once on the server; on a client it goes
        // to the server's copy of this object. An rpc called on the server goes to every remote client's copy (a
        // TargetRpc to its connection) and runs here only for the host's own client.
        protected bool HandOff(string method, params object[] args)
        {
            if (ReferenceEquals(s_IncomingTarget, this) && s_IncomingMethod == method)
            {
                s_IncomingTarget = null;
                return false;
            }
            bool server = NetworkServer.active;
            if (!server && !NetworkClient.active) return false;
            MethodInfo m = GetType().GetMethod(method, Members);
            if (m.IsDefined(typeof(CommandAttribute)))
            {
                if (server) return false;
                NetworkConnection conn = ClientScene.s_ReadyConnection;
                if (conn == null || netId.Value == 0) Debug.LogError("Command " + method + " of " + name + ": not ready or not spawned");
                else conn.SendBytes(MsgType.Command, Pack(method, m, args, 0));
                return true;
            }
            if (!server)
            {
                Debug.LogError("RPC Function " + method + " called on client.");
                return true;
            }
            if (m.IsDefined(typeof(TargetRpcAttribute)))
            {
                NetworkConnection target = (NetworkConnection)args[0];
                if (target.m_Peer != null) return false;
                target.SendBytes(MsgType.Rpc, Pack(method, m, args, 1));
                return true;
            }
            NetworkServer.SendToRemoteReady(MsgType.Rpc, Pack(method, m, args, 0));
            return NetworkServer.s_LocalConnection == null;
        }

        // netId, the behaviour's index on its object, the method's name, then the arguments from the first one sent.
        byte[] Pack(string method, MethodInfo m, object[] args, int from)
        {
            NetworkWriter writer = new NetworkWriter();
            writer.WritePackedUInt32(netId.Value);
            writer.WritePackedUInt32((uint)Array.IndexOf(GetComponents<NetworkBehaviour>(), this));
            writer.Write(method);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = from; i < ps.Length; i++) WriteValue(writer, ps[i].ParameterType, args[i]);
            return writer.ToArray();
        }

        // A call that came over the network, on the object it names in this side's objects; a Command only from its owner.
        internal static void Unpack(NetworkMessage netMsg, Dictionary<NetworkInstanceId, NetworkIdentity> objects, bool command)
        {
            NetworkReader reader = netMsg.reader;
            NetworkIdentity identity;
            if (!objects.TryGetValue(new NetworkInstanceId(reader.ReadPackedUInt32()), out identity) || identity == null) return;
            NetworkBehaviour nb = identity.GetComponents<NetworkBehaviour>()[reader.ReadPackedUInt32()];
            string method = reader.ReadString();
            if (command && identity.m_OwnerId != netMsg.conn.connectionId)
            {
                Debug.LogWarning("Command " + method + " for object without authority: " + identity.name);
                return;
            }
            MethodInfo m = nb.GetType().GetMethod(method, Members);
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = ps[i].ParameterType == typeof(NetworkConnection) ? netMsg.conn : ReadValue(reader, ps[i].ParameterType);
            s_IncomingTarget = nb;
            s_IncomingMethod = method;
            try { m.Invoke(nb, args); }
            finally { s_IncomingTarget = null; }
        }

        // The types the game's SyncVars and remote calls carry.
        static void WriteValue(NetworkWriter writer, Type type, object value)
        {
            if (type == typeof(int)) writer.WritePackedUInt32((uint)(int)value);
            else if (type == typeof(float)) writer.Write((float)value);
            else if (type == typeof(bool)) writer.Write((bool)value);
            else if (type == typeof(string)) writer.Write((string)value);
            else if (type == typeof(Vector3)) writer.Write((Vector3)value);
            else if (type == typeof(Quaternion)) writer.Write((Quaternion)value);
            else if (type == typeof(NetworkInstanceId)) writer.Write((NetworkInstanceId)value);
            else if (type == typeof(int[]))
            {
                int[] a = (int[])value ?? new int[0];
                writer.WritePackedUInt32((uint)a.Length);
                foreach (int x in a) writer.WritePackedUInt32((uint)x);
            }
            else throw new ArgumentException("UNet does not send a " + type);
        }

        static object ReadValue(NetworkReader reader, Type type)
        {
            if (type == typeof(int)) return (int)reader.ReadPackedUInt32();
            if (type == typeof(float)) return reader.ReadSingle();
            if (type == typeof(bool)) return reader.ReadBoolean();
            if (type == typeof(string)) return reader.ReadString();
            if (type == typeof(Vector3)) return reader.ReadVector3();
            if (type == typeof(Quaternion)) return reader.ReadQuaternion();
            if (type == typeof(NetworkInstanceId)) return reader.ReadNetworkId();
            if (type == typeof(int[]))
            {
                int[] a = new int[reader.ReadPackedUInt32()];
                for (int i = 0; i < a.Length; i++) a[i] = (int)reader.ReadPackedUInt32();
                return a;
            }
            throw new ArgumentException("UNet does not read a " + type);
        }
    }
}
