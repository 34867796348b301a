// Written for this project in place of the missing part of LibNbt: the string tag.
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// Kept as UTF-8 after an unsigned 16-bit byte count.
    /// </summary>
    public class NbtString : NbtTag
    {
        public string Value { get; set; }

        public NbtString(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public override NbtTagType TagType { get { return NbtTagType.String; } }

        internal override void WritePayload(Stream stream)
        {
            NbtBinary.WriteString(stream, Value);
        }

        internal override void ReadPayload(Stream stream)
        {
            Value = NbtBinary.ReadString(stream);
        }
    }
}
