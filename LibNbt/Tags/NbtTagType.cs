// Written for this project in place of the missing part of LibNbt: the tag type ids of the NBT binary format.
namespace LibNbt.Tags
{
    /// <summary>
    /// The id byte written before each named tag. ShortArray is not in the NBT standard; it has an
    /// id of its own, outside the standard's range, for the blocks of version-1 maps.
    /// </summary>
    public enum NbtTagType : byte
    {
        End = 0,
        Short = 2,
        Int = 3,
        Float = 5,
        ByteArray = 7,
        String = 8,
        Compound = 10,
        IntArray = 11,
        ShortArray = 100
    }
}
