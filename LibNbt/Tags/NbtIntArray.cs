// Written for this project in place of the missing part of LibNbt: the int array tag.
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// Kept as a 32-bit element count followed by the big-endian ints.
    /// </summary>
    public class NbtIntArray : NbtTag
    {
        public int[] Value { get; set; }

        public NbtIntArray(string name, int[] value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.IntArray; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteInt(stream, Value.Length);
            for (int i = 0; i < Value.Length; i++)
                NbtBinary.WriteInt(stream, Value[i]);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = new int[NbtBinary.ReadInt(stream)];
            for (int i = 0; i < Value.Length; i++)
                Value[i] = NbtBinary.ReadInt(stream);
        }
    }
}
