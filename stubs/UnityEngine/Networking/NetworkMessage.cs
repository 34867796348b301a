// Stand-in of the Unity engine: UNet's MessageBase, NetworkMessage, NetworkMessageDelegate, Channels and message ids. Not the engine.
namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader) { }
        public virtual void Serialize(NetworkWriter writer) { }
    }

    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            TMsg msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }
    }

    // Every channel is the one reliable TCP stream here.
    public class Channels
    {
        public const int DefaultReliable = 0;
    }

    // The ids this stand-in uses for its own messages; the game's ids start above Highest.
    internal static class MsgType
    {
        public const short ObjectDestroy = 1;
        public const short Rpc = 2;
        public const short ObjectSpawn = 3;
        public const short Command = 5;
        public const short UpdateVars = 8;
        public const short Connect = 32;
        public const short Disconnect = 33;
        public const short Error = 34;
        public const short Ready = 35;
        public const short AddPlayer = 37;
        public const short Scene = 39;
        public const short Highest = 47;
    }
}
