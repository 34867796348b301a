// Stand-in of the Unity engine: UnityEngine.Networking.NetworkInstanceId (the id the server gives a spawned object). Not the engine.
using System;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Unity's NetworkInstanceId also offers IsEmpty and an Invalid value; this stub has neither.
    /// </summary>
    [Serializable]
    public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
    {
        uint m_Value;

        public NetworkInstanceId(uint value) { m_Value = value; }

        public uint Value { get { return m_Value; } }

        public bool Equals(NetworkInstanceId other) { return m_Value == other.m_Value; }
        public override bool Equals(object obj) { return obj is NetworkInstanceId other && Equals(other); }
        public override int GetHashCode() { return (int)m_Value; }
        public static bool operator ==(NetworkInstanceId c1, NetworkInstanceId c2) { return c1.m_Value == c2.m_Value; }
        public static bool operator !=(NetworkInstanceId c1, NetworkInstanceId c2) { return c1.m_Value != c2.m_Value; }
        public override string ToString() { return m_Value.ToString(); }
    }
}
