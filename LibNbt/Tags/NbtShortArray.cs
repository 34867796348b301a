// Written for this project in place of the missing part of LibNbt: the short array tag (not in the NBT standard).
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// Version-1 maps keep their blocks in this tag. It has its own tag id (NbtTagType.ShortArray)
    /// and is kept as a 32-bit element count followed by the big-endian shorts.
    /// </summary>
    public class NbtShortArray : NbtTag
    {
        public short[] Value { get; set; }

        public NbtShortArray(string name, short[] value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.ShortArray; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteInt(stream, Value.Length);
            for (int i = 0; i < Value.Length; i++)
                NbtBinary.WriteShort(stream, Value[i]);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = new short[NbtBinary.ReadInt(stream)];
            for (int i = 0; i < Value.Length; i++)
                Value[i] = NbtBinary.ReadShort(stream);
        }
    }
}
