// Written for this project in place of the missing part of LibNbt: the byte array tag.
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// Kept as a 32-bit element count followed by the bytes.
    /// </summary>
    public class NbtByteArray : NbtTag
    {
        public byte[] Value { get; set; }

        public NbtByteArray(string name, byte[] value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.ByteArray; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteInt(stream, Value.Length);
            stream.Write(Value, 0, Value.Length);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = new byte[NbtBinary.ReadInt(stream)];
            stream.ReadExactly(Value, 0, Value.Length);
        }
    }
}
