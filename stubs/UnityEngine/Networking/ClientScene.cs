// Stand-in of the Unity engine: UnityEngine.Networking.ClientScene (the client's view of the spawned objects, the
// registered prefabs, Ready and AddPlayer). Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class ClientScene
    {
        static readonly Dictionary<NetworkInstanceId, NetworkIdentity> s_Objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static bool s_IsReady;
        internal static NetworkConnection s_ReadyConnection;

        public static Dictionary<NetworkInstanceId, NetworkIdentity> objects { get { return s_Objects; } }

        // A spawn message names its prefab by the registered prefab's name.
        public static void RegisterPrefab(GameObject prefab)
        {
            NetworkIdentity identity = prefab.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("Could not register '" + prefab.name + "' since it contains no NetworkIdentity component");
                return;
            }
            // Unity keys registered prefabs by a NetworkHash128 asset id, while this stub keys
            // them by a string that falls back to the prefab's name when unset. So two prefabs
            // with no asset id and the same name replace each other in s_Prefabs, and the later
            // registration wins.
            if (string.IsNullOrEmpty(identity.m_AssetId)) identity.m_AssetId = prefab.name;
            s_Prefabs[identity.m_AssetId] = prefab;
        }

        public static bool Ready(NetworkConnection conn)
        {
            if (s_IsReady)
            {
                Debug.LogError("A connection has already been set as ready. There can only be one.");
                return false;
            }
            // For a null connection, Unity logs an error before returning false; this stub returns
            // false silently and leaves the ready state unchanged.
            if (conn == null) return false;
            s_IsReady = true;
            s_ReadyConnection = conn;
            conn.isReady = true;
            conn.SendBytes(MsgType.Ready, new byte[0]);
            return true;
        }

        public static bool AddPlayer(short playerControllerId) { return AddPlayer(null, playerControllerId); }

        public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId)
        {
            if (!s_IsReady && readyConn != null) Ready(readyConn);
            if (!s_IsReady)
            {
                Debug.LogError("Must call AddPlayer() with a connection the first time to become ready.");
                return false;
            }
            // Unity rejects a negative playerControllerId with an error and keeps a local list of
            // player controllers; this stub does neither and only sends the id, so a negative id
            // goes out in its unsigned 32-bit form (-1 as 4294967295).
            NetworkWriter writer = new NetworkWriter();
            writer.WritePackedUInt32((uint)playerControllerId);
            return s_ReadyConnection.SendBytes(MsgType.AddPlayer, writer.ToArray());
        }

        // The host's client: the server's own object becomes a client object too.
        internal static void StartHostObject(NetworkIdentity identity, int connectionId)
        {
            identity.m_IsLocalPlayer = identity.m_PlayerControllerId >= 0 && identity.m_OwnerId == connectionId;
            s_Objects[identity.netId] = identity;
            StartClientObject(identity);
        }

        static void StartClientObject(NetworkIdentity identity)
        {
            if (identity.m_ClientStarted) return;
            identity.m_ClientStarted = true;
            foreach (NetworkBehaviour nb in identity.GetComponents<NetworkBehaviour>())
            {
                try
                {
                    nb.OnStartClient();
                    if (identity.m_IsLocalPlayer) nb.OnStartLocalPlayer();
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // netId, asset id, position, rotation, whether this client owns it as its player, then each behaviour's initial state.
        internal static void OnObjectSpawn(NetworkMessage netMsg)
        {
            NetworkReader reader = netMsg.reader;
            NetworkInstanceId netId = new NetworkInstanceId(reader.ReadPackedUInt32());
            string assetId = reader.ReadString();
            Vector3 position = reader.ReadVector3();
            Quaternion rotation = reader.ReadQuaternion();
            bool owner = reader.ReadBoolean();
            short playerControllerId = (short)reader.ReadPackedUInt32();

            NetworkIdentity identity;
            if (s_Objects.TryGetValue(netId, out identity) && identity != null)
            {
                foreach (NetworkBehaviour nb in identity.GetComponents<NetworkBehaviour>()) nb.OnDeserialize(reader, true);
                return;
            }
            GameObject prefab;
            if (!s_Prefabs.TryGetValue(assetId, out prefab))
            {
                Debug.LogError("Failed to spawn server object, did you forget to add it to the NetworkManager? assetId=" + assetId + " netId=" + netId);
                return;
            }
            GameObject obj = (GameObject)Object.Instantiate(prefab, position, rotation);
            identity = obj.GetComponent<NetworkIdentity>();
            identity.m_NetId = netId.Value;
            identity.m_IsLocalPlayer = owner;
            if (owner) identity.m_PlayerControllerId = playerControllerId;
            s_Objects[netId] = identity;
            foreach (NetworkBehaviour nb in obj.GetComponents<NetworkBehaviour>()) nb.OnDeserialize(reader, true);
            StartClientObject(identity);
        }

        internal static void OnObjectDestroy(NetworkMessage netMsg)
        {
            NetworkInstanceId netId = new NetworkInstanceId(netMsg.reader.ReadPackedUInt32());
            NetworkIdentity identity;
            if (!s_Objects.TryGetValue(netId, out identity)) return;
            s_Objects.Remove(netId);
            if (identity != null) Object.Destroy(identity.gameObject);
        }

        internal static void OnUpdateVars(NetworkMessage netMsg)
        {
            NetworkInstanceId netId = new NetworkInstanceId(netMsg.reader.ReadPackedUInt32());
            NetworkIdentity identity;
            if (!s_Objects.TryGetValue(netId, out identity) || identity == null) return;
            foreach (NetworkBehaviour nb in identity.GetComponents<NetworkBehaviour>()) nb.OnDeserialize(netMsg.reader, false);
        }

        internal static void Forget(NetworkIdentity identity)
        {
            NetworkIdentity known;
            if (identity.m_NetId != 0 && s_Objects.TryGetValue(identity.netId, out known) && ReferenceEquals(known, identity))
                s_Objects.Remove(identity.netId);
        }

        internal static void HandleClientDisconnect(NetworkConnection conn)
        {
            if (s_ReadyConnection == conn && s_IsReady)
            {
                s_IsReady = false;
                s_ReadyConnection = null;
            }
        }

        internal static void ForgetPrefabs() { s_Prefabs.Clear(); }

        // The client stopped: its copies of the server's objects go (the host's objects stay with its server).
        internal static void Clear()
        {
            foreach (NetworkIdentity identity in new List<NetworkIdentity>(s_Objects.Values))
                if (identity != null && !identity.m_IsServer) Object.Destroy(identity.gameObject);
            s_Objects.Clear();
            s_IsReady = false;
            s_ReadyConnection = null;
        }
    }
}
