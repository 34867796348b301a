// Written for this project in place of the missing part of LibNbt: the short tag.
using System.IO;

namespace LibNbt.Tags
{
    public class NbtShort : NbtTag
    {
        public short Value { get; set; }

        public NbtShort(string name, short value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.Short; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteShort(stream, Value);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = NbtBinary.ReadShort(stream);
        }
    }
}
