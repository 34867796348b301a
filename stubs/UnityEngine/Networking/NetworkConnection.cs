// Stand-in of the Unity engine: UnityEngine.Networking.NetworkConnection (one end of a TCP link on loopback, or a host's in-process link). Not the engine.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool isReady;
        public string address;

        internal NetworkClient m_Client;        // the client this end belongs to; null on the server's side
        internal NetworkConnection m_Peer;      // the other end of a host's in-process link
        internal TcpClient m_Tcp;
        internal NetworkStream m_Stream;
        internal readonly object m_WriteLock = new object();
        internal volatile bool m_Closed;

        public virtual bool Send(short msgType, MessageBase msg) { return SendByChannel(msgType, msg, Channels.DefaultReliable); }

        public virtual bool SendByChannel(short msgType, MessageBase msg, int channelId)
        {
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            return SendBytes(msgType, writer.ToArray());
        }

        internal bool SendBytes(short msgType, byte[] data)
        {
            if (m_Closed) return false;
            if (m_Peer != null)
            {
                NetTransport.Enqueue(m_Peer, msgType, data);
                return true;
            }
            return m_Stream != null && NetTransport.Write(this, msgType, data);
        }

        // Closes this end; the other end then gets its Disconnect.
        internal void Close()
        {
            if (m_Closed) return;
            m_Closed = true;
            if (m_Peer != null && !m_Peer.m_Closed) NetTransport.Enqueue(m_Peer, MsgType.Disconnect, new byte[0]);
            if (m_Tcp != null) m_Tcp.Close();
        }

        internal void InvokeHandler(Dictionary<short, NetworkMessageDelegate> handlers, short msgType, byte[] data)
        {
            NetworkMessageDelegate handler;
            if (!handlers.TryGetValue(msgType, out handler))
            {
                // Unity's local (host) link drops unhandled messages quietly; a remote link logs them.
                if (msgType > MsgType.Highest && m_Peer == null)
                    Debug.LogError("Unknown message ID " + msgType + " connId:" + connectionId);
                return;
            }
            NetworkMessage msg = new NetworkMessage { msgType = msgType, conn = this, reader = new NetworkReader(data) };
            try { handler(msg); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public override string ToString()
        {
            return string.Format("hostId: {0} connectionId: {1} isReady: {2}", hostId, connectionId, isReady);
        }
    }
}
