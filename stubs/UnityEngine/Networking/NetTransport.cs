// Stand-in of the Unity engine: UNet's transport, as TCP on loopback. IO threads queue what arrives; the main thread
// handles it in Host's BeforeUpdate. Frames are: int32 payload length, int16 message id, payload. Not the engine.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine.Networking
{
    internal static class NetTransport
    {
        struct Packet
        {
            public NetworkConnection conn;
            public short msgType;
            public byte[] data;
        }

        static readonly ConcurrentQueue<Packet> s_Queue = new ConcurrentQueue<Packet>();
        static bool s_Hooked;

        internal static void Hook()
        {
            if (s_Hooked) return;
            s_Hooked = true;
            Host.BeforeUpdate += Pump;
            Host.Resetting += ResetAll;
        }

        internal static void Enqueue(NetworkConnection conn, short msgType, byte[] data)
        {
            s_Queue.Enqueue(new Packet { conn = conn, msgType = msgType, data = data });
        }

        // Main thread, once a frame: what arrived since the last frame, then the server's changed SyncVars.
        static void Pump()
        {
            NetworkManager.CheckSceneLoaded();
            int count = s_Queue.Count;
            Packet p;
            for (int i = 0; i < count && s_Queue.TryDequeue(out p); i++)
            {
                if (p.conn.m_Closed) continue;
                if (p.conn.m_Client != null && p.conn.m_Client.m_Paused) { s_Queue.Enqueue(p); continue; }
                if (p.conn.m_Client != null) p.conn.m_Client.Receive(p.conn, p.msgType, p.data);
                else NetworkServer.Receive(p.conn, p.msgType, p.data);
            }
            NetworkServer.SendDirtyVars();
        }

        static void ResetAll()
        {
            NetworkManager.singleton = null;
            NetworkManager.networkSceneName = "";
            foreach (NetworkClient c in NetworkClient.allClients.ToArray()) c.Shutdown();
            NetworkServer.Shutdown();
            ClientScene.Clear();
            ClientScene.ForgetPrefabs();
            Match.NetworkMatch.ClearRooms();
            Packet p;
            while (s_Queue.TryDequeue(out p)) { }
        }

        // Only loopback: "localhost", empty, or a loopback address; anything else is refused (null).
        internal static IPAddress Loopback(string address)
        {
            // Unlike UNet's transport, which reaches servers on other machines, this stub refuses
            // every address outside this machine, so a LAN or remote server can never be joined
            // here.
            if (string.IsNullOrEmpty(address) || address == "localhost") return IPAddress.Loopback;
            IPAddress ip;
            if (IPAddress.TryParse(address, out ip) && IPAddress.IsLoopback(ip)) return ip;
            return null;
        }

        internal static TcpListener Listen(IPAddress ip, int port)
        {
            // Real UNet sends over UDP sockets; this stub opens a TCP listener and frames each
            // message itself, so its peers can only talk to other processes running this same
            // stub.
            TcpListener listener = new TcpListener(ip, port);
            listener.Start();
            Thread t = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "UNet accept " + port };
            t.Start();
            return listener;
        }

        static void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                tcp.NoDelay = true;
                NetworkConnection conn = new NetworkConnection { hostId = 0, address = ((IPEndPoint)tcp.Client.RemoteEndPoint).Address.ToString(), m_Tcp = tcp, m_Stream = tcp.GetStream() };
                Enqueue(conn, MsgType.Connect, new byte[0]);
                StartReading(conn);
            }
        }

        // Connects on an IO thread; the main thread then gets Connect, or Error and Disconnect.
        internal static void Connect(NetworkConnection conn, IPAddress ip, int port)
        {
            Thread t = new Thread(() =>
            {
                TcpClient tcp = new TcpClient(ip.AddressFamily) { NoDelay = true };
                try { tcp.Connect(ip, port); }
                catch (Exception e)
                {
                    tcp.Close();
                    Debug.Log("Client connect to " + ip + ":" + port + " failed: " + e.Message);
                    NetworkWriter w = new NetworkWriter();
                    w.WritePackedUInt32(6);     // NetworkError.Timeout
                    Enqueue(conn, MsgType.Error, w.ToArray());
                    Enqueue(conn, MsgType.Disconnect, new byte[0]);
                    return;
                }
                conn.m_Tcp = tcp;
                conn.m_Stream = tcp.GetStream();
                if (conn.m_Closed) { tcp.Close(); return; }
                Enqueue(conn, MsgType.Connect, new byte[0]);
                StartReading(conn);
            }) { IsBackground = true, Name = "UNet connect " + port };
            t.Start();
        }

        static void StartReading(NetworkConnection conn)
        {
            Thread t = new Thread(() => ReadLoop(conn)) { IsBackground = true, Name = "UNet read" };
            t.Start();
        }

        static void ReadLoop(NetworkConnection conn)
        {
            byte[] header = new byte[6];
            try
            {
                while (true)
                {
                    conn.m_Stream.ReadExactly(header, 0, 6);
                    int length = BinaryPrimitives.ReadInt32LittleEndian(header);
                    short msgType = BinaryPrimitives.ReadInt16LittleEndian(new ReadOnlySpan<byte>(header, 4, 2));
                    byte[] data = new byte[length];
                    conn.m_Stream.ReadExactly(data, 0, length);
                    Enqueue(conn, msgType, data);
                }
            }
            catch (Exception) { }
            Enqueue(conn, MsgType.Disconnect, new byte[0]);
        }

        internal static bool Write(NetworkConnection conn, short msgType, byte[] data)
        {
            byte[] frame = new byte[6 + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, data.Length);
            BinaryPrimitives.WriteInt16LittleEndian(new Span<byte>(frame, 4, 2), msgType);
            Buffer.BlockCopy(data, 0, frame, 6, data.Length);
            try
            {
                lock (conn.m_WriteLock) conn.m_Stream.Write(frame, 0, frame.Length);
                return true;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
