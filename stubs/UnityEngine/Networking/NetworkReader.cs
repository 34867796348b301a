// Stand-in of the Unity engine: UnityEngine.Networking.NetworkReader (reads what NetworkWriter wrote). Not the engine.
using System;
using System.Buffers.Binary;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Unity's NetworkReader has many more public reads, such as ReadByte, ReadInt32 and
    /// ReadUInt16; this stub offers only the ones below.
    /// </summary>
    public class NetworkReader
    {
        readonly byte[] m_Buffer;
        int m_Pos;

        public NetworkReader(byte[] buffer) { m_Buffer = buffer ?? new byte[0]; }

        byte NextByte()
        {
            if (m_Pos >= m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader:ReadByte out of range");
            return m_Buffer[m_Pos++];
        }

        ReadOnlySpan<byte> Next(int count)
        {
            if (m_Pos + count > m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader:Read out of range: " + count + " bytes at " + m_Pos);
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(m_Buffer, m_Pos, count);
            m_Pos += count;
            return span;
        }

        ushort ReadUInt16() { return BinaryPrimitives.ReadUInt16LittleEndian(Next(2)); }

        public float ReadSingle() { return BinaryPrimitives.ReadSingleLittleEndian(Next(4)); }

        public bool ReadBoolean() { return NextByte() != 0; }

        public string ReadString()
        {
            // Unity also throws when the length is at or above its maximum string length; this
            // stub reads any 16-bit length.
            ushort count = ReadUInt16();
            if (count == 0) return "";
            return Encoding.UTF8.GetString(Next(count));
        }

        public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }

        public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }

        public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }

        public uint ReadPackedUInt32()
        {
            byte a0 = NextByte();
            if (a0 < 241) return a0;
            byte a1 = NextByte();
            if (a0 <= 248) return (uint)(240 + 256 * (a0 - 241) + a1);
            byte a2 = NextByte();
            if (a0 == 249) return (uint)(2288 + 256 * a1 + a2);
            byte a3 = NextByte();
            if (a0 == 250) return a1 | ((uint)a2 << 8) | ((uint)a3 << 16);
            byte a4 = NextByte();
            if (a0 == 251) return a1 | ((uint)a2 << 8) | ((uint)a3 << 16) | ((uint)a4 << 24);
            throw new IndexOutOfRangeException("ReadPackedUInt32() failure: " + a0);
        }

        // The 16-bit length WriteBytesFull put first, then that many bytes; length 0 reads as null.
        public byte[] ReadBytesAndSize()
        {
            ushort count = ReadUInt16();
            if (count == 0) return null;
            return Next(count).ToArray();
        }
    }
}
