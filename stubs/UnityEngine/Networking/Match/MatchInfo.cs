// Stand-in of the Unity engine: UnityEngine.Networking.Match.MatchInfo and MatchInfoSnapshot, and
// UnityEngine.Networking.Types.NetworkID (a match as the matchmaker answers it). Not the engine.
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { }
}

namespace UnityEngine.Networking.Match
{
    // What a client needs to join a match: where its host listens.
    public class MatchInfo
    {
        public string address { get; internal set; }
        public int port { get; internal set; }
        public NetworkID networkId { get; internal set; }
    }

    // One entry of a match list.
    public class MatchInfoSnapshot
    {
        public NetworkID networkId { get; internal set; }
        public string name { get; internal set; }
        public int maxSize { get; internal set; }
        public int currentSize { get; internal set; }
        public bool isPrivate { get; internal set; }
    }
}
