// Written for this project in place of the missing part of LibNbt: the float tag.
using System.IO;

namespace LibNbt.Tags
{
    public class NbtFloat : NbtTag
    {
        public float Value { get; set; }

        public NbtFloat(string name, float value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.Float; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteFloat(stream, Value);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = NbtBinary.ReadFloat(stream);
        }
    }
}
