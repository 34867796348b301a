// Stand-in of the Unity engine: UnityEngine.Networking.NetworkBehaviour (a script on a networked object; no weaver:
// SyncVars are plain fields, Commands and Rpcs plain methods that act where they are called). Not the engine.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        internal uint m_SyncVarDirtyBits;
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
        public bool isLocalPlayer { get { return myView != null && myView.isLocalPlayer; } }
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
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }

        internal override void OnAttach() { m_SyncVarDirtyBits = 0; }
    }
}
