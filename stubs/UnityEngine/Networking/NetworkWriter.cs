// Stand-in of the Unity engine: UnityEngine.Networking.NetworkWriter (UNet's binary encoding, little-endian). Not the engine.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    // Every Write has its Read in NetworkReader.
    public class NetworkWriter
    {
        readonly MemoryStream m_Buffer = new MemoryStream();

        /// <summary>
        /// This stub writes only the types below and always starts with an empty, growing buffer,
        /// whereas Unity's NetworkWriter writes many more types and can also be built over a given
        /// byte array.
        /// </summary>
        public NetworkWriter() { }

        public byte[] ToArray() { return m_Buffer.ToArray(); }

        void WriteRaw(byte[] bytes, int count) { m_Buffer.Write(bytes, 0, count); }

        public void Write(float value)
        {
            byte[] b = new byte[4];
            BinaryPrimitives.WriteSingleLittleEndian(b, value);
            WriteRaw(b, 4);
        }

        public void Write(bool value) { m_Buffer.WriteByte(value ? (byte)1 : (byte)0); }

        // A 16-bit byte count, then the UTF-8 bytes; null goes out as an empty string.
        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            if (bytes.Length > ushort.MaxValue) throw new IndexOutOfRangeException("Serialize(string) too long: " + bytes.Length);
            WriteUInt16((ushort)bytes.Length);
            WriteRaw(bytes, bytes.Length);
        }

        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }

        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }

        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }

        // UNet's packed form: 0-240 in one byte, larger values in two to five.
        public void WritePackedUInt32(uint value)
        {
            if (value <= 240)
            {
                m_Buffer.WriteByte((byte)value);
            }
            else if (value <= 2287)
            {
                m_Buffer.WriteByte((byte)((value - 240) / 256 + 241));
                m_Buffer.WriteByte((byte)((value - 240) % 256));
            }
            else if (value <= 67823)
            {
                m_Buffer.WriteByte(249);
                m_Buffer.WriteByte((byte)((value - 2288) / 256));
                m_Buffer.WriteByte((byte)((value - 2288) % 256));
            }
            else if (value <= 16777215)
            {
                m_Buffer.WriteByte(250);
                m_Buffer.WriteByte((byte)(value & 0xFF));
                m_Buffer.WriteByte((byte)((value >> 8) & 0xFF));
                m_Buffer.WriteByte((byte)((value >> 16) & 0xFF));
            }
            else
            {
                m_Buffer.WriteByte(251);
                m_Buffer.WriteByte((byte)(value & 0xFF));
                m_Buffer.WriteByte((byte)((value >> 8) & 0xFF));
                m_Buffer.WriteByte((byte)((value >> 16) & 0xFF));
                m_Buffer.WriteByte((byte)((value >> 24) & 0xFF));
            }
        }

        // A 16-bit length, then the bytes; null goes out as length 0.
        public void WriteBytesFull(byte[] buffer)
        {
            if (buffer == null) { WriteUInt16(0); return; }
            if (buffer.Length > ushort.MaxValue) throw new IndexOutOfRangeException("NetworkWriter WriteBytesFull: buffer too large (" + buffer.Length + ")");
            WriteUInt16((ushort)buffer.Length);
            WriteRaw(buffer, buffer.Length);
        }

        void WriteUInt16(ushort value)
        {
            m_Buffer.WriteByte((byte)(value & 0xFF));
            m_Buffer.WriteByte((byte)(value >> 8));
        }
    }
}
