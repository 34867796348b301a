// Stand-in of the Unity engine: UnityEngine.Networking.NetworkTransform (syncs its object's position and rotation). The
// server's pose goes to the clients as SyncVars; a player object's owner sends its own pose to the server (about ten
// times a second, when it moves), which takes it and passes it on. Not the engine.
namespace UnityEngine.Networking
{
    public class NetworkTransform : NetworkBehaviour
    {
        [SyncVar] Vector3 m_Position;
        [SyncVar] Quaternion m_Rotation;
        float m_NextSend;

        public override void OnStartServer()
        {
            m_Position = transform.position;
            m_Rotation = transform.rotation;
        }

        void Update()
        {
            if (isServer)
            {
                m_Position = transform.position;
                m_Rotation = transform.rotation;
            }
            else if (!GetComponent<NetworkIdentity>().m_IsLocalPlayer)
            {
                transform.position = m_Position;
                transform.rotation = m_Rotation;
            }
            else if (Time.time >= m_NextSend && (transform.position != m_Position || transform.rotation != m_Rotation))
            {
                m_NextSend = Time.time + 0.1f;
                m_Position = transform.position;
                m_Rotation = transform.rotation;
                CmdPose(m_Position, m_Rotation);
            }
        }

        [Command]
        void CmdPose(Vector3 position, Quaternion rotation)
        {
            if (HandOff(nameof(CmdPose), position, rotation)) return;
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}
