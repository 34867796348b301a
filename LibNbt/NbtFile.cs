// Written for this project in place of the missing part of LibNbt: an NBT file with one root compound.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using LibNbt.Exceptions;
using LibNbt.Tags;

namespace LibNbt
{
    /// <summary>
    /// The file is the root compound as a named tag, gzip-compressed when asked. Files are read
    /// and written whole.
    /// </summary>
    public class NbtFile
    {
        public NbtCompound RootTag { get; set; }

        /// <summary>
        /// Throws FileNotFoundException when there is no file at the path (also when its folder
        /// is missing).
        /// </summary>
        public void LoadFile(string fileName, bool compressed)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("NBT file not found", fileName);

            using (Stream file = new BufferedStream(File.OpenRead(fileName)))
            using (Stream stream = compressed ? new GZipStream(file, CompressionMode.Decompress) : file)
            {
                NbtCompound root = NbtBinary.ReadTag(stream) as NbtCompound;
                if (root == null)
                    throw new InvalidDataException("NBT file does not start with a compound: " + fileName);
                RootTag = root;
            }
        }

        public void SaveFile(string fileName, bool compressed)
        {
            using (Stream file = new BufferedStream(File.Create(fileName)))
            using (Stream stream = compressed ? new GZipStream(file, CompressionLevel.Optimal) : file)
            {
                NbtBinary.WriteTag(stream, RootTag);
            }
        }

        /// <summary>
        /// The path names the root first, e.g. "/level/map/stage". A name that is not there throws
        /// KeyNotFoundException; a step through a tag that is not a compound throws
        /// NbtQueryException.
        /// </summary>
        public NbtTag Query(string query)
        {
            string[] names = query.TrimStart('/').Split('/');
            if (names[0] != RootTag.Name)
                throw new KeyNotFoundException("No root tag named \"" + names[0] + "\"");

            NbtTag tag = RootTag;
            for (int i = 1; i < names.Length; i++)
            {
                NbtCompound compound = tag as NbtCompound;
                if (compound == null)
                    throw new NbtQueryException("\"" + tag.Name + "\" in \"" + query + "\" is not a compound");
                tag = compound[names[i]];
            }
            return tag;
        }
    }
}
