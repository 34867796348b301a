// Stand-in of the Unity engine: the legacy UnityEngine.Network and NetworkPeerType, answered from UNet's state. Not the engine.
using UnityEngine.Networking;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

    public class Network
    {
        public static bool isServer { get { return NetworkServer.active; } }

        public static bool isClient { get { return !NetworkServer.active && NetworkClient.active; } }

        public static NetworkPeerType peerType
        {
            get
            {
                if (NetworkServer.active) return NetworkPeerType.Server;
                if (!NetworkClient.active) return NetworkPeerType.Disconnected;
                foreach (NetworkClient c in NetworkClient.allClients) if (c.isConnected) return NetworkPeerType.Client;
                return NetworkPeerType.Connecting;
            }
        }

        // Destroys the object on every peer when this is the server, else here only.
        public static void Destroy(GameObject gameObject)
        {
            if (NetworkServer.active) NetworkServer.Destroy(gameObject);
            else Object.Destroy(gameObject);
        }
    }
}
