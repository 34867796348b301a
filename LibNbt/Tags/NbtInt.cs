// Written for this project in place of the missing part of LibNbt: the int tag.
using System.IO;

namespace LibNbt.Tags
{
    public class NbtInt : NbtTag
    {
        public int Value { get; set; }

        public NbtInt(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.Int; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteInt(stream, Value);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = NbtBinary.ReadInt(stream);
        }
    }
}
