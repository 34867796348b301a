// Stand-in of the Unity engine: UnityEngine.Networking.NetworkIdentity (a networked object's id, owner and flags). Not the engine.
namespace UnityEngine.Networking
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        // The prefab a client instantiates for this object (the registered prefab's name); kept by Instantiate.
        internal string m_AssetId;
        internal uint m_NetId;
        internal bool m_IsServer;
        internal bool m_IsLocalPlayer;
        internal bool m_ClientStarted;
        internal int m_OwnerId = -1;                 // connectionId of the player's connection, on the server
        internal short m_PlayerControllerId = -1;    // -1: not a player object

        public NetworkInstanceId netId { get { return new NetworkInstanceId(m_NetId); } }
        public bool isServer { get { return m_IsServer && NetworkServer.active; } }
        public NetworkConnection connectionToClient { get { return m_IsServer && m_OwnerId >= 0 ? NetworkServer.FindConnection(m_OwnerId) : null; } }

        // Nothing here assigns client authority (the game calls no AssignClientAuthority), so no object has such an owner.
        public NetworkConnection clientAuthorityOwner { get { return null; } }

        public bool RemoveClientAuthority(NetworkConnection conn)
        {
            if (!isServer) Debug.LogError("RemoveClientAuthority can only be call on the server for spawned objects.");
            return false;
        }

        // A copy made by Instantiate is a new, unspawned object (it keeps only the prefab's asset id).
        internal override void OnAttach()
        {
            m_NetId = 0;
            m_IsServer = m_IsLocalPlayer = m_ClientStarted = false;
            m_OwnerId = -1;
            m_PlayerControllerId = -1;
        }

        // Destroying a spawned object on the server destroys it on the clients too.
        internal override void OnDetach()
        {
            if (m_IsServer) NetworkServer.Unspawn(this);
            ClientScene.Forget(this);
        }
    }
}
