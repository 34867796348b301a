// Stand-in of the Unity engine: UnityEngine.Networking.NetworkManager (starts and stops server, host and client on
// loopback TCP, runs the connection flow through its virtual callbacks, follows onlineScene/offlineScene). Not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    // UNet's transport settings: kept as set; TCP needs none of them.
    public class ConnectionConfig
    {
        public bool IsAcksLong;
        public ushort MaxSentMessageQueueSize = 128;
        public ushort FragmentSize = 500;
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public static string networkSceneName = "";

        public bool dontDestroyOnLoad = true;
        public bool runInBackground = true;
        public bool autoCreatePlayer = true;
        public string networkAddress = "127.0.0.1";
        public int networkPort = 7777;
        public int maxConnections = 4;
        public GameObject playerPrefab;
        public List<GameObject> spawnPrefabs = new List<GameObject>();
        public string onlineScene = "";
        public string offlineScene = "";
        public ConnectionConfig connectionConfig = new ConnectionConfig();

        public NetworkClient client;
        public bool isNetworkActive;

        public NetworkMatch matchMaker;
        public MatchInfo matchInfo;
        public List<MatchInfoSnapshot> matches;

        string m_LoadingScene;
        NetworkConnection m_ClientWaitingForScene;

        void Awake() { InitializeSingleton(); }

        void InitializeSingleton()
        {
            if (singleton == this) return;
            if (dontDestroyOnLoad)
            {
                if (singleton != null)
                {
                    Debug.Log("Multiple NetworkManagers detected in the scene. Only one NetworkManager can exist at a time. The duplicate NetworkManager will not be used.");
                    Destroy(gameObject);
                    return;
                }
                singleton = this;
                DontDestroyOnLoad(gameObject);
            }
            else singleton = this;
        }

        // ---------- start and stop ----------

        public bool StartServer()
        {
            InitializeSingleton();
            OnStartServer();
            if (runInBackground) Application.runInBackground = true;
            NetworkServer.s_MaxConnections = maxConnections;
            // Unity's NetworkManager by default binds its server port on every address and ignores
            // networkAddress there; this stub passes networkAddress to NetworkServer.Listen, which
            // fails for any address that is not loopback.
            if (!NetworkServer.Listen(networkAddress, networkPort))
            {
                Debug.LogError("StartServer listen failed.");
                return false;
            }
            RegisterServerMessages();
            RegisterPrefabs();
            isNetworkActive = true;
            if (!string.IsNullOrEmpty(onlineScene) && onlineScene != offlineScene)
            {
                networkSceneName = onlineScene;
                if (Application.loadedLevelName != onlineScene)
                {
                    m_LoadingScene = onlineScene;
                    Application.LoadLevel(onlineScene);
                }
            }
            return true;
        }

        public virtual NetworkClient StartHost()
        {
            OnStartHost();
            if (!StartServer()) return null;
            client = new NetworkClient();
            RegisterClientMessages(client);
            NetworkServer.ConnectLocalClient(client);
            // Unity calls OnStartClient with the new client before returning it, in StartHost and
            // StartClient alike; this stub has no OnStartClient callback at all.
            return client;
        }

        public NetworkClient StartHost(MatchInfo info)
        {
            matchInfo = info;
            return StartHost();
        }

        public NetworkClient StartClient()
        {
            InitializeSingleton();
            if (runInBackground) Application.runInBackground = true;
            isNetworkActive = true;
            client = new NetworkClient();
            RegisterClientMessages(client);
            client.Connect(networkAddress, networkPort);
            return client;
        }

        public NetworkClient StartClient(MatchInfo info)
        {
            matchInfo = info;
            if (info != null)
            {
                // Unity connects a match client through the match's relay; this stub instead
                // connects straight to the address and port carried in the match info.
                networkAddress = info.address;
                networkPort = info.port;
            }
            return StartClient();
        }

        public void StopHost()
        {
            // Unity calls OnStopHost here, and OnStopServer and OnStopClient inside the two stops;
            // this stub has none of those callbacks.
            StopServer();
            StopClient();
        }

        public void StopServer()
        {
            if (!NetworkServer.active) return;
            if (matchInfo != null) NetworkMatch.RemoveRoom(matchInfo.networkId);
            NetworkServer.Shutdown();
            isNetworkActive = false;
            networkSceneName = "";
            if (!string.IsNullOrEmpty(offlineScene)) Application.LoadLevel(offlineScene);
        }

        public void StopClient()
        {
            if (client != null)
            {
                client.Shutdown();
                client = null;
            }
            if (matchInfo != null) NetworkMatch.LeaveRoom(matchInfo.networkId);
            isNetworkActive = NetworkServer.active;
            m_ClientWaitingForScene = null;
            if (!NetworkServer.active) m_LoadingScene = null;
            if (!string.IsNullOrEmpty(offlineScene) && Application.loadedLevelName != offlineScene) Application.LoadLevel(offlineScene);
        }

        public void StartMatchMaker()
        {
            matchMaker = gameObject.AddComponent<NetworkMatch>();
        }

        public void StopMatchMaker()
        {
            if (matchMaker != null)
            {
                Destroy(matchMaker);
                matchMaker = null;
            }
            matchInfo = null;
            matches = null;
        }

        void RegisterPrefabs()
        {
            if (playerPrefab != null) ClientScene.RegisterPrefab(playerPrefab);
            foreach (GameObject prefab in spawnPrefabs) if (prefab != null) ClientScene.RegisterPrefab(prefab);
        }

        // ---------- the connection flow ----------

        void RegisterServerMessages()
        {
            NetworkServer.RegisterHandler(MsgType.Connect, m =>
            {
                // A remote client first learns the scene it has to load.
                if (!string.IsNullOrEmpty(networkSceneName) && m.conn.m_Peer == null)
                {
                    NetworkWriter w = new NetworkWriter();
                    w.Write(networkSceneName);
                    m.conn.SendBytes(MsgType.Scene, w.ToArray());
                }
                OnServerConnect(m.conn);
            });
            NetworkServer.RegisterHandler(MsgType.Disconnect, m => OnServerDisconnect(m.conn));
            NetworkServer.RegisterHandler(MsgType.Ready, m => OnServerReady(m.conn));
            NetworkServer.RegisterHandler(MsgType.AddPlayer, m => OnServerAddPlayer(m.conn, (short)m.reader.ReadPackedUInt32()));
            NetworkServer.RegisterHandler(MsgType.Error, m => OnServerError(m.conn, (int)m.reader.ReadPackedUInt32()));
        }

        void RegisterClientMessages(NetworkClient c)
        {
            c.RegisterHandler(MsgType.Connect, m =>
            {
                if (string.IsNullOrEmpty(onlineScene) || onlineScene == offlineScene) { OnClientConnect(m.conn); return; }
                if (NetworkServer.active && m_LoadingScene == null) { OnClientConnect(m.conn); ClientSceneChanged(m.conn); return; }
                m_ClientWaitingForScene = m.conn;
            });
            c.RegisterHandler(MsgType.Disconnect, m => OnClientDisconnect(m.conn));
            c.RegisterHandler(MsgType.Error, m => OnClientError(m.conn, (int)m.reader.ReadPackedUInt32()));
            c.RegisterHandler(MsgType.Scene, m =>
            {
                string sceneName = m.reader.ReadString();
                if (NetworkServer.active) return;
                networkSceneName = sceneName;
                m_LoadingScene = sceneName;
                // The client's messages wait until the new scene's scripts have registered their handlers.
                m.conn.m_Client.m_Paused = true;
                Application.LoadLevel(sceneName);
            });
            RegisterPrefabs();
        }

        // Each frame before the messages: once the scene named by the server is loaded, the waiting client gets ready.
        internal static void CheckSceneLoaded()
        {
            NetworkManager m = singleton;
            if (m == null || m.m_LoadingScene == null || Application.loadedLevelName != m.m_LoadingScene) return;
            m.m_LoadingScene = null;
            if (m.client != null) m.client.m_Paused = false;
            NetworkConnection conn = m.m_ClientWaitingForScene;
            m.m_ClientWaitingForScene = null;
            if (conn == null || conn.m_Closed) return;
            try
            {
                m.OnClientConnect(conn);
                m.ClientSceneChanged(conn);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>
        /// Unity's counterpart, OnClientSceneChanged, is a public virtual callback that a subclass
        /// can override; this one is private, so a subclass cannot change what happens after the
        /// scene loads.
        /// </summary>
        void ClientSceneChanged(NetworkConnection conn)
        {
            ClientScene.Ready(conn);
            if (autoCreatePlayer) ClientScene.AddPlayer(0);
        }

        // ---------- callbacks ----------

        public virtual void OnStartServer() { }

        public virtual void OnStartHost() { }

        public virtual void OnServerConnect(NetworkConnection conn) { }

        public virtual void OnServerDisconnect(NetworkConnection conn) { NetworkServer.DestroyPlayersForConnection(conn); }

        public virtual void OnServerReady(NetworkConnection conn) { NetworkServer.SetClientReady(conn); }

        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            if (playerPrefab == null)
            {
                Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
                return;
            }
            // Unity places the new player at a registered start position when the scene has one;
            // this stub always spawns the player at the origin with no rotation.
            GameObject player = (GameObject)Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
        }

        public virtual void OnServerError(NetworkConnection conn, int errorCode) { }

        public virtual void OnClientConnect(NetworkConnection conn)
        {
            if (string.IsNullOrEmpty(onlineScene) || onlineScene == offlineScene)
            {
                ClientScene.Ready(conn);
                if (autoCreatePlayer) ClientScene.AddPlayer(0);
            }
        }

        public virtual void OnClientDisconnect(NetworkConnection conn) { StopClient(); }

        public virtual void OnClientError(NetworkConnection conn, int errorCode) { }

        // Called when the server sets this client not ready; this stand-in's server never does.
        public virtual void OnClientNotReady(NetworkConnection conn) { }

        public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
        {
            if (success) StartHost(matchInfo);
            else Debug.LogError("Create Failed:" + extendedInfo);
        }

        public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
        {
            matches = matchList;
        }

        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
        {
            if (success) StartClient(matchInfo);
            else Debug.LogError("Join Failed:" + extendedInfo);
        }
    }
}
