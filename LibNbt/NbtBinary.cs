// Written for this project in place of the missing part of LibNbt: big-endian reading and writing of NBT values and named tags.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using LibNbt.Tags;

namespace LibNbt
{
    /// <summary>
    /// A named tag is its type id byte, its name as a string, then its payload. Numbers are
    /// big-endian; strings are an unsigned 16-bit byte count followed by UTF-8.
    /// </summary>
    internal static class NbtBinary
    {
        public static void WriteTag(Stream stream, NbtTag tag)
        {
            stream.WriteByte((byte)tag.TagType);
            WriteString(stream, tag.Name ?? "");
            tag.WritePayload(stream);
        }

        /// <summary>
        /// Returns null at the End tag that closes a compound.
        /// </summary>
        public static NbtTag ReadTag(Stream stream)
        {
            // ReadByte returns -1 only at the end of the stream, which throws; id 0 is the End
            // marker, and returning null for it is what stops NbtCompound.ReadPayload's loop.
            int type = stream.ReadByte();
            if (type < 0)
                throw new EndOfStreamException();
            if (type == (int)NbtTagType.End)
                return null;

            // The name is read only after the End check because an End marker has no name after
            // it.
            string name = ReadString(stream);
            NbtTag tag;
            // Each tag is created empty and then filled by its own ReadPayload; ids with no case
            // here, such as 1, 4 or 9, throw.
            switch ((NbtTagType)type)
            {
                case NbtTagType.Short: tag = new NbtShort(name, 0); break;
                case NbtTagType.Int: tag = new NbtInt(name, 0); break;
                case NbtTagType.Float: tag = new NbtFloat(name, 0f); break;
                case NbtTagType.ByteArray: tag = new NbtByteArray(name, null); break;
                case NbtTagType.String: tag = new NbtString(name, null); break;
                case NbtTagType.Compound: tag = new NbtCompound(name); break;
                case NbtTagType.IntArray: tag = new NbtIntArray(name, null); break;
                case NbtTagType.ShortArray: tag = new NbtShortArray(name, null); break;
                default: throw new InvalidDataException("Unknown NBT tag type " + type);
            }
            // For a compound this calls back into ReadTag for each child until that compound's End
            // byte.
            tag.ReadPayload(stream);
            return tag;
        }

        public static void WriteShort(Stream stream, short value)
        {
            Span<byte> b = stackalloc byte[2];
            BinaryPrimitives.WriteInt16BigEndian(b, value);
            stream.Write(b);
        }

        public static short ReadShort(Stream stream)
        {
            Span<byte> b = stackalloc byte[2];
            // ReadExactly throws EndOfStreamException when fewer bytes remain, so a cut-off file
            // fails here instead of giving a half-read number.
            stream.ReadExactly(b);
            return BinaryPrimitives.ReadInt16BigEndian(b);
        }

        public static void WriteInt(Stream stream, int value)
        {
            Span<byte> b = stackalloc byte[4];
            BinaryPrimitives.WriteInt32BigEndian(b, value);
            stream.Write(b);
        }

        public static int ReadInt(Stream stream)
        {
            Span<byte> b = stackalloc byte[4];
            stream.ReadExactly(b);
            return BinaryPrimitives.ReadInt32BigEndian(b);
        }

        public static void WriteFloat(Stream stream, float value)
        {
            // The float is stored as its raw IEEE 754 bits, so every bit pattern, NaN included,
            // reads back unchanged.
            WriteInt(stream, BitConverter.SingleToInt32Bits(value));
        }

        public static float ReadFloat(Stream stream)
        {
            return BitConverter.Int32BitsToSingle(ReadInt(stream));
        }

        public static void WriteString(Stream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The limit is on UTF-8 bytes, not characters: 30000 three-byte characters make 90000
            // bytes and throw.
            if (bytes.Length > ushort.MaxValue)
                throw new ArgumentException("NBT string longer than 65535 bytes");
            // Counts from 32768 to 65535 do not fit a short and are stored as negatives, e.g.
            // 40000 as -25536.
            WriteShort(stream, (short)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        public static string ReadString(Stream stream)
        {
            // The ushort cast turns that back, so -25536 reads as 40000; lengths are 0 to 65535,
            // and 0 gives an empty string.
            byte[] bytes = new byte[(ushort)ReadShort(stream)];
            stream.ReadExactly(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
