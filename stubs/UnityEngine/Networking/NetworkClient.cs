// Stand-in of the Unity engine: UnityEngine.Networking.NetworkClient (a TCP connection to a server on loopback, or a
// host's in-process link; its messages are handled on the main thread during Host.Step). Not the engine.
using System.Collections.Generic;
using System.Net;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        static readonly List<NetworkClient> s_Clients = new List<NetworkClient>();
        static bool s_IsActive;

        internal NetworkConnection m_Connection;
        internal bool m_Paused;                 // true while loading the scene the server named
        readonly Dictionary<short, NetworkMessageDelegate> m_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        bool m_Connected;

        public static List<NetworkClient> allClients { get { return s_Clients; } }
        public static bool active { get { return s_IsActive; } }

        public bool isConnected { get { return m_Connected; } }

        public NetworkClient()
        {
            NetTransport.Hook();
            s_Clients.Add(this);
            s_IsActive = true;
            m_Handlers[MsgType.ObjectSpawn] = ClientScene.OnObjectSpawn;
            m_Handlers[MsgType.ObjectDestroy] = ClientScene.OnObjectDestroy;
            m_Handlers[MsgType.UpdateVars] = ClientScene.OnUpdateVars;
            m_Handlers[MsgType.Rpc] = m => NetworkBehaviour.Unpack(m, ClientScene.objects, false);
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) { m_Handlers[msgType] = handler; }

        public void Connect(string serverIp, int serverPort)
        {
            s_IsActive = true;
            m_Connection = new NetworkConnection { hostId = 0, connectionId = 1, address = serverIp, m_Client = this };
            IPAddress ip = NetTransport.Loopback(serverIp);
            if (ip == null)
            {
                // Unlike UNet, which connects to a server on any host, a non-loopback address
                // fails here at once: WrongHost and then Disconnect are queued, and both reach the
                // handlers on the next frame's pump.
                Debug.LogError("NetworkClient.Connect: only loopback addresses are served here, not " + serverIp);
                NetworkWriter w = new NetworkWriter();
                w.WritePackedUInt32(1);     // NetworkError.WrongHost
                NetTransport.Enqueue(m_Connection, MsgType.Error, w.ToArray());
                NetTransport.Enqueue(m_Connection, MsgType.Disconnect, new byte[0]);
                return;
            }
            NetTransport.Connect(m_Connection, ip, serverPort);
        }

        public bool Send(short msgType, MessageBase msg) { return SendByChannel(msgType, msg, Channels.DefaultReliable); }

        public bool SendByChannel(short msgType, MessageBase msg, int channelId)
        {
            if (m_Connection == null || !m_Connected)
            {
                Debug.LogError("NetworkClient SendByChannel when not connected to a server");
                return false;
            }
            return m_Connection.SendByChannel(msgType, msg, channelId);
        }

        // Loopback: no measurable round trip.
        public int GetRTT() { return 0; }

        public void Shutdown()
        {
            if (m_Connection != null) m_Connection.Close();
            m_Connected = false;
            s_Clients.Remove(this);
            if (s_Clients.Count > 0) return;
            s_IsActive = false;
            ClientScene.Clear();
        }

        internal void Receive(NetworkConnection conn, short msgType, byte[] data)
        {
            if (msgType == MsgType.Connect) m_Connected = true;
            if (msgType == MsgType.Disconnect)
            {
                m_Connected = false;
                conn.Close();
                ClientScene.HandleClientDisconnect(conn);
            }
            conn.InvokeHandler(m_Handlers, msgType, data);
        }
    }
}
