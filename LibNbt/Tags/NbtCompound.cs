// Written for this project in place of the missing part of LibNbt: the compound tag.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace LibNbt.Tags
{
    /// <summary>
    /// Named child tags in the order they were added. The indexer throws KeyNotFoundException for
    /// a name that is not there. It is IEnumerable only so that a collection initializer can add
    /// the children.
    /// </summary>
    public class NbtCompound : NbtTag, IEnumerable
    {
        private readonly List<NbtTag> tags = new List<NbtTag>();

        public NbtCompound(string name)
        {
            Name = name;
        }

        public override NbtTagType TagType { get { return NbtTagType.Compound; } }

        public void Add(NbtTag tag)
        {
            tags.Add(tag);
        }

        public NbtTag this[string name]
        {
            get
            {
                foreach (NbtTag tag in tags)
                {
                    if (tag.Name == name)
                        return tag;
                }
                throw new KeyNotFoundException("No tag named \"" + name + "\" in compound \"" + Name + "\"");
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return tags.GetEnumerator();
        }

        internal override void WritePayload(Stream stream)
        {
            foreach (NbtTag tag in tags)
                NbtBinary.WriteTag(stream, tag);
            stream.WriteByte((byte)NbtTagType.End);
        }

        internal override void ReadPayload(Stream stream)
        {
            tags.Clear();
            NbtTag tag;
            while ((tag = NbtBinary.ReadTag(stream)) != null)
                tags.Add(tag);
        }
    }
}
