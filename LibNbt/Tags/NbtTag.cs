// Written for this project in place of the missing part of LibNbt: the base of all named tags.
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// A named tag. Each kind writes and reads its own payload; the id and name around it are
    /// handled by NbtBinary.
    /// </summary>
    public abstract class NbtTag
    {
        public string Name { get; set; }

        public abstract NbtTagType TagType { get; }

        internal abstract void WritePayload(Stream stream);

        internal abstract void ReadPayload(Stream stream);
    }
}
