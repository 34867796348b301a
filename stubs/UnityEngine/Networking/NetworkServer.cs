// Stand-in of the Unity engine: UnityEngine.Networking.NetworkServer (listens on loopback TCP, keeps the connections and
// the spawned objects, replicates spawns, destroys and SyncVar changes to ready clients). Not the engine.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine.Networking
{
    public sealed class NetworkServer
    {
        static bool s_Active;
        static TcpListener s_Listener;
        // Index = connectionId of a remote client; slot 0 stays null (the server's own seat); empty slots stay null.
        static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();
        static readonly ReadOnlyCollection<NetworkConnection> s_ConnectionsView = s_Connections.AsReadOnly();
        static readonly Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        static readonly Dictionary<NetworkInstanceId, NetworkIdentity> s_Objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
        static uint s_NextNetId = 1;
        internal static int s_MaxConnections = 16;
        // The host's local client's link, connection 0; kept out of `connections`.
        internal static NetworkConnection s_LocalConnection;

        public static bool active { get { return s_Active; } }
        /// <summary>
        /// In Unity a host's local client connection sits at index 0 of this list; here index 0
        /// stays null and that link is reached only through FindConnection(0).
        /// </summary>
        public static ReadOnlyCollection<NetworkConnection> connections { get { return s_ConnectionsView; } }
        public static Dictionary<NetworkInstanceId, NetworkIdentity> objects { get { return s_Objects; } }

        public static bool Listen(string ipAddress, int serverPort)
        {
            NetTransport.Hook();
            IPAddress ip = NetTransport.Loopback(ipAddress);
            if (ip == null)
            {
                Debug.LogError("NetworkServer.Listen: only loopback addresses are served here, not " + ipAddress);
                return false;
            }
            if (s_Listener != null) s_Listener.Stop();
            try { s_Listener = NetTransport.Listen(ip, serverPort); }
            catch (SocketException e)
            {
                s_Listener = null;
                Debug.LogError("NetworkServer.Listen on " + ip + ":" + serverPort + " failed: " + e.Message);
                return false;
            }
            if (s_Connections.Count == 0) s_Connections.Add(null);
            if (!s_Handlers.ContainsKey(MsgType.Ready)) s_Handlers[MsgType.Ready] = m => SetClientReady(m.conn);
            s_Handlers[MsgType.Command] = m => NetworkBehaviour.Unpack(m, s_Objects, true);
            s_Active = true;
            Debug.Log("NetworkServer listens on " + ip + ":" + serverPort);
            return true;
        }

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) { s_Handlers[msgType] = handler; }

        // The host's local client: an in-process link whose server end is connection 0.
        internal static void ConnectLocalClient(NetworkClient client)
        {
            NetworkConnection toClient = new NetworkConnection { hostId = -1, address = "localhost" };
            NetworkConnection toServer = new NetworkConnection { hostId = -1, connectionId = 0, address = "localhost", m_Client = client };
            toClient.m_Peer = toServer;
            toServer.m_Peer = toClient;
            client.m_Connection = toServer;
            NetTransport.Enqueue(toClient, MsgType.Connect, new byte[0]);
            NetTransport.Enqueue(toServer, MsgType.Connect, new byte[0]);
        }

        internal static void Receive(NetworkConnection conn, short msgType, byte[] data)
        {
            if (msgType == MsgType.Connect)
            {
                if (!s_Active) { conn.Close(); return; }
                if (conn.m_Peer != null)
                {
                    conn.connectionId = 0;
                    s_LocalConnection = conn;
                }
                else
                {
                    int open = 0;
                    for (int i = 1; i < s_Connections.Count; i++) if (s_Connections[i] != null) open++;
                    if (open >= s_MaxConnections)
                    {
                        Debug.Log("NetworkServer: connection refused, " + open + " of " + s_MaxConnections + " connections in use");
                        conn.Close();
                        return;
                    }
                    int id = s_Connections.IndexOf(null, 1);
                    if (id < 0) { id = s_Connections.Count; s_Connections.Add(null); }
                    conn.connectionId = id;
                    s_Connections[id] = conn;
                }
            }
            conn.InvokeHandler(s_Handlers, msgType, data);
            if (msgType == MsgType.Disconnect)
            {
                conn.Close();
                if (conn == s_LocalConnection) s_LocalConnection = null;
                if (conn.connectionId >= 0 && conn.connectionId < s_Connections.Count && s_Connections[conn.connectionId] == conn)
                    s_Connections[conn.connectionId] = null;
            }
        }

        public static bool SendToAll(short msgType, MessageBase msg) { return SendByChannelToAll(msgType, msg, Channels.DefaultReliable); }

        public static bool SendByChannelToAll(short msgType, MessageBase msg, int channelId)
        {
            byte[] data = Serialize(msg);
            bool result = true;
            foreach (NetworkConnection conn in AllConnections())
                result &= conn.SendBytes(msgType, data);
            return result;
        }

        public static void SendToClient(int connectionId, short msgType, MessageBase msg)
        {
            NetworkConnection conn = FindConnection(connectionId);
            if (conn != null)
            {
                conn.Send(msgType, msg);
                return;
            }
            Debug.LogError("Failed to send message to connection ID '" + connectionId + ", not found in connection list");
        }

        static byte[] Serialize(MessageBase msg)
        {
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            return writer.ToArray();
        }

        internal static NetworkConnection FindConnection(int connectionId)
        {
            if (connectionId == 0) return s_LocalConnection;
            return connectionId > 0 && connectionId < s_Connections.Count ? s_Connections[connectionId] : null;
        }

        // The host's local link first, then the remote clients.
        static List<NetworkConnection> AllConnections()
        {
            List<NetworkConnection> all = new List<NetworkConnection>(s_Connections);
            all.Insert(0, s_LocalConnection);
            all.RemoveAll(c => c == null);
            return all;
        }

        // ---------- spawned objects ----------

        public static void Spawn(GameObject obj)
        {
            if (!s_Active)
            {
                Debug.LogError("SpawnObject for " + obj + ", NetworkServer is not active. Cannot spawn objects without an active server.");
                return;
            }
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj);
                return;
            }
            NetworkIdentity known;
            if (identity.m_NetId != 0 && s_Objects.TryGetValue(identity.netId, out known) && known == identity) return;

            identity.m_NetId = s_NextNetId++;
            identity.m_IsServer = true;
            // Unity's asset id is a hash stored with the prefab; this stub takes the object's name
            // without "(Clone)", so two prefabs with one name share an id.
            if (string.IsNullOrEmpty(identity.m_AssetId)) identity.m_AssetId = obj.name.Replace("(Clone)", "");
            s_Objects[identity.netId] = identity;
            foreach (NetworkBehaviour nb in obj.GetComponents<NetworkBehaviour>())
            {
                try { nb.OnStartServer(); } catch (Exception e) { Debug.LogException(e); }
            }
            // Unity lets an object's visibility checks narrow which connections see it; this stub
            // shows the object to every ready connection.
            foreach (NetworkConnection conn in AllConnections())
                if (conn.isReady) ShowObject(conn, identity);
            foreach (NetworkBehaviour nb in obj.GetComponents<NetworkBehaviour>())
            {
                nb.CheckSyncVars();
                nb.ClearAllDirtyBits();
            }
        }

        // The host's client shares the server's object; a remote client gets a spawn message.
        static void ShowObject(NetworkConnection conn, NetworkIdentity identity)
        {
            if (conn.m_Peer != null)
            {
                ClientScene.StartHostObject(identity, conn.connectionId);
                return;
            }
            bool owner = identity.m_PlayerControllerId >= 0 && identity.m_OwnerId == conn.connectionId;
            Transform t = identity.transform;
            NetworkWriter writer = new NetworkWriter();
            writer.WritePackedUInt32(identity.m_NetId);
            writer.Write(identity.m_AssetId);
            writer.Write(t.position);
            writer.Write(t.rotation);
            writer.Write(owner);
            writer.WritePackedUInt32(owner ? (uint)identity.m_PlayerControllerId : 0u);
            foreach (NetworkBehaviour nb in identity.GetComponents<NetworkBehaviour>()) nb.OnSerialize(writer, true);
            conn.SendBytes(MsgType.ObjectSpawn, writer.ToArray());
        }

        public static void Destroy(GameObject obj)
        {
            if (obj == null) return;
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity != null) Unspawn(identity);
            Object.Destroy(obj);
        }

        // Also reached when a spawned object is destroyed with Object.Destroy (NetworkIdentity.OnDetach).
        internal static void Unspawn(NetworkIdentity identity)
        {
            NetworkIdentity known;
            if (identity.m_NetId == 0 || !s_Objects.TryGetValue(identity.netId, out known) || known != identity) return;
            s_Objects.Remove(identity.netId);
            ClientScene.Forget(identity);
            NetworkWriter writer = new NetworkWriter();
            writer.WritePackedUInt32(identity.m_NetId);
            SendToRemoteReady(MsgType.ObjectDestroy, writer.ToArray());
        }

        // The host's client shares the server's objects (its link is not in s_Connections); only remote ready clients get object messages.
        internal static void SendToRemoteReady(short msgType, byte[] data)
        {
            foreach (NetworkConnection conn in s_Connections.ToArray())
                if (conn != null && conn.isReady) conn.SendBytes(msgType, data);
        }

        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
            if (identity == null)
            {
                Debug.LogError("AddPlayer: playerGameObject has no NetworkIdentity. Please add a NetworkIdentity to " + player);
                return false;
            }
            // Unity refuses a playerControllerId the connection already uses and keeps a list of
            // each connection's players; this stub only marks the object's owner and spawns it, so
            // a second player with the same id is spawned too.
            identity.m_OwnerId = conn.connectionId;
            identity.m_PlayerControllerId = playerControllerId;
            Spawn(player);
            return true;
        }

        public static void DestroyPlayersForConnection(NetworkConnection conn)
        {
            foreach (NetworkIdentity identity in new List<NetworkIdentity>(s_Objects.Values))
                if (identity != null && identity.m_PlayerControllerId >= 0 && identity.m_OwnerId == conn.connectionId)
                    Destroy(identity.gameObject);
        }

        public static GameObject FindLocalObject(NetworkInstanceId netId)
        {
            NetworkIdentity identity;
            return s_Objects.TryGetValue(netId, out identity) && identity != null ? identity.gameObject : null;
        }

        public static void SetClientReady(NetworkConnection conn)
        {
            // Unlike Unity, which returns at once for a connection that is already ready, this
            // stub shows every object again on each call, so a repeated Ready makes a remote
            // client receive all spawn messages a second time.
            conn.isReady = true;
            foreach (NetworkIdentity identity in new List<NetworkIdentity>(s_Objects.Values))
                if (identity != null) ShowObject(conn, identity);
        }

        // Once a frame: each spawned object with changed SyncVars (set by the game or found changed) sends all its behaviours' OnSerialize to remote ready clients.
        internal static void SendDirtyVars()
        {
            // Unity sends a behaviour's changes no more often than its network send interval; this
            // stub checks every object and sends every change each frame.
            if (!s_Active) return;
            foreach (NetworkIdentity identity in new List<NetworkIdentity>(s_Objects.Values))
            {
                if (identity == null) continue;
                NetworkBehaviour[] behaviours = identity.GetComponents<NetworkBehaviour>();
                bool dirty = false;
                foreach (NetworkBehaviour nb in behaviours)
                {
                    nb.CheckSyncVars();
                    dirty |= nb.m_SyncVarDirtyBits != 0;
                }
                if (!dirty) continue;
                NetworkWriter writer = new NetworkWriter();
                writer.WritePackedUInt32(identity.m_NetId);
                foreach (NetworkBehaviour nb in behaviours)
                {
                    nb.OnSerialize(writer, false);
                    nb.ClearAllDirtyBits();
                }
                byte[] data = writer.ToArray();
                SendToRemoteReady(MsgType.UpdateVars, data);
            }
        }

        public static void Shutdown()
        {
            if (s_Listener != null) { s_Listener.Stop(); s_Listener = null; }
            foreach (NetworkConnection conn in AllConnections()) conn.Close();
            s_Connections.Clear();
            s_LocalConnection = null;
            s_Handlers.Clear();
            s_Objects.Clear();
            s_Active = false;
        }
    }
}
