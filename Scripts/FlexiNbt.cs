/*
 * Saves four kinds of game data (levels, map fields, map headers and plans) as NBT files whose
 * root compound is named "level", and reads them back into the small data classes declared here.
 * Each save builds the tag tree in one object initializer and writes it with SaveFile(..., false).
 * Each load reads with the same false flag, fetches every value with a "/level/<name>" query, and
 * casts it to the tag type the save used. On the way out, block arrays go through
 * short_to_byte_array and then CLZF2.Compress; on the way in, they go through CLZF2.Decompress and
 * then byte_to_short_array, so the two steps must stay paired. Level loads also accept a version-1
 * layout, in which blocks are an uncompressed short array.
 */
using UnityEngine;
using LibNbt;
using LibNbt.Tags;

/// <summary>
/// Holds one level. The constructor stores the blocks array reference it is given rather than a
/// copy, so later changes made through either reference are shared.
/// </summary>
public class FlexiMineLevel
{
    public short hsize;

    public short vsize;

    public short[] blocks;

    /// <summary>
    /// The spawn coordinates are not constructor arguments; load_map2 assigns them after
    /// construction from the p_spawn_* tags.
    /// </summary>
    public float p_spawn_x;

    public float p_spawn_y;

    public float p_spawn_z;

    /// <summary>
    /// load_map2 never sets ver, and save_map2 never reads it; save_map2 writes the constant
    /// FlexiNbt.fm_ver instead.
    /// </summary>
    public int ver;

    public FlexiMineLevel( short hs, short vs, short[] bks )
    {
        hsize = hs;
        vsize = vs;

        blocks = bks;
    }
}


/// <summary>
/// Holds one map field. save_field and load_field round-trip every field here, and blocks is kept
/// by reference, as in FlexiMineLevel.
/// </summary>
public class FlexiMapField
{
    public short hsize;

    public short vsize;

    public short[] blocks;

    public int field_x;

    public int field_z;

    public FlexiMapField(short hs, short vs, short[] bks, int fx, int fz)
    {
        hsize = hs;
        vsize = vs;

        blocks = bks;

        field_x = fx;
        field_z = fz;
    }
}


/// <summary>
/// Holds header values, which save_map_header writes as one string and four ints; there is no block
/// data here.
/// </summary>
public class FlexiMapHeader
{
    public string folder_name;

    public int fld_max;

    public int chunk_size;

    public int chunk_h_max;

    public int chunk_v_max;

    public FlexiMapHeader( string p_name, int p_f_max, int p_c_size, int p_h_max, int p_v_max )
    {
        folder_name = p_name;

        fld_max = p_f_max;

        chunk_size = p_c_size;

        chunk_h_max = p_h_max;

        chunk_v_max = p_v_max;
    }
}


/// <summary>
/// Holds plan data: blocks plus three int extents, round-tripped by save_plan and load_plan.
/// </summary>
public class FlexiPlan
{
    public short[] blocks;

    public int x_size;

    public int y_size;

    public int z_size;

    public FlexiPlan( short[] bks, int p_x_size, int p_y_size, int p_z_size )
    {
        blocks = bks;

        x_size = p_x_size;
        y_size = p_y_size;
        z_size = p_z_size;
    }
}


public class FlexiNbt : MonoBehaviour
{
    /// <summary>
    /// This value is written into every level file as the "ver" tag. Passing it to load_map2 makes
    /// the loader read the tag rather than assume a version.
    /// </summary>
    public const int fm_ver = 2;
	
    public FlexiNbt()
    {
        
    }


    /// <summary>
    /// Writes the version-2 level layout. Blocks are serialized at two bytes per short, compressed,
    /// and stored as a byte array, and "ver" is set to fm_ver so that load_map2 picks the matching
    /// decoder.
    /// </summary>
    static public void save_map2( string file_name, FlexiMineLevel level_data )
    {
        Debug.Log( level_data.blocks.Length );
        
        NbtFile nbt_file = new NbtFile()
        {
            RootTag = new NbtCompound( "level" )
            {
                new NbtShort( "hsize", level_data.hsize ),
                new NbtShort( "vsize", level_data.vsize ),
                new NbtFloat( "p_spawn_x", level_data.p_spawn_x ),
                new NbtFloat( "p_spawn_y", level_data.p_spawn_y ),
                new NbtFloat( "p_spawn_z", level_data.p_spawn_z ),
                new NbtByteArray( "blocks", CLZF2.Compress( short_to_byte_array( level_data.blocks ) )),
                new NbtInt( "ver", fm_ver )
            }
        };

        nbt_file.SaveFile( file_name, false );
    }


	
    /// <summary>
    /// Starts with fm_ver so the file's own "ver" tag decides the block format; if that fails, the
    /// catch below falls back to version 1.
    /// </summary>
    static public FlexiMineLevel load_map2( string file_name )
    {
        return load_map2( file_name, fm_ver );
    }
	
    /// <summary>
    /// A p_ver of 1 skips the "ver" lookup; any other p_ver reads it. The method returns null when
    /// the file is missing, when a NullReferenceException occurs (the file is deleted first), or
    /// when a version-1 attempt hits a KeyNotFoundException. A tag of the wrong type raises
    /// InvalidCastException, which is not caught here.
    /// </summary>
    static public FlexiMineLevel load_map2( string file_name, int p_ver )
    {
        string full_file_name = file_name;
        NbtFile nbt_file = new NbtFile();
		
        try
        {
            nbt_file.LoadFile( full_file_name, false );
            NbtCompound root_nbt = nbt_file.RootTag;

            NbtTag q_tag;

            // This local shadows the class constant; from here on it means the version read from,
            // or assumed for, this file.
            int fm_ver;
            if ( p_ver == 1 )
            {
                fm_ver = 1;
            }
            else
            {
                q_tag = nbt_file.Query( "/level/ver" );
                fm_ver = ( ( NbtInt )q_tag ).Value;
            }

            q_tag = nbt_file.Query( "/level/blocks" );

            short[] blocks;

            // Only a version of exactly 1 uses NbtShortArray. Every other value, including numbers
            // above 2, takes the compressed byte-array path.
            if ( fm_ver == 1 )
            {
                blocks = ( ( NbtShortArray )q_tag ).Value;
            }
            else
            {
                blocks = byte_to_short_array( CLZF2.Decompress( ( ( NbtByteArray )q_tag ).Value ) );
            }

            q_tag = nbt_file.Query( "/level/hsize" );
            short hsize = ( ( NbtShort )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/vsize" );
            short vsize = ( ( NbtShort )q_tag ).Value;

            FlexiMineLevel fmap = new FlexiMineLevel( hsize, vsize, blocks );

            q_tag = nbt_file.Query( "/level/p_spawn_x" );
            fmap.p_spawn_x = ( ( NbtFloat )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/p_spawn_y" );
            fmap.p_spawn_y = ( ( NbtFloat )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/p_spawn_z" );
            fmap.p_spawn_z = ( ( NbtFloat )q_tag ).Value;

            return fmap;
        }
        catch ( System.Collections.Generic.KeyNotFoundException e )
        {
            // Any KeyNotFoundException raised while loading lands here. A non-1 attempt retries
            // once with p_ver 1, and a failing version-1 attempt returns null, so recursion is at
            // most one level deep.
            Debug.Log( "fm file ver key not found " );

            if ( p_ver != 1 )
                return load_map2( file_name, 1 );
            else
                return null;
        }
        catch ( System.IO.FileNotFoundException e )
        {
            // For a missing file, nothing is deleted and null is returned.
            Debug.Log( "file error" );
            return null;
        }
        catch ( System.NullReferenceException e )
        {
            // Before returning null, the file is deleted, so a later load of the same name goes to
            // the FileNotFoundException branch.
            Debug.Log( "file error null reference" );

            System.IO.File.Delete( full_file_name );
            return null;
        }
    }


    /// <summary>
    /// Writes a field using the same compressed byte-array block encoding as version-2 levels, plus
    /// the field_x and field_z ints; no version tag is written.
    /// </summary>
    public static void save_field( string file_name, FlexiMapField level_data )
    {
        NbtFile nbt_file = new NbtFile()
            {
                RootTag = new NbtCompound( "level" )
                {
                    new NbtShort( "hsize", level_data.hsize ),
                    new NbtShort( "vsize", level_data.vsize ),
                    new NbtInt( "field_x", level_data.field_x ),
                    new NbtInt( "field_z", level_data.field_z ),
                    new NbtByteArray( "blocks", CLZF2.Compress( short_to_byte_array( level_data.blocks ) ) )
                }
            };

        nbt_file.SaveFile( file_name, false );
    }


    /// <summary>
    /// Reads what save_field wrote. Unlike load_map2, it has no KeyNotFoundException handler, so
    /// that exception propagates to the caller. A missing file returns null, and a
    /// NullReferenceException returns null after deleting the file.
    /// </summary>
    static public FlexiMapField load_field( string file_name )
    {
        string full_file_name = file_name;
        NbtFile nbt_file = new NbtFile();

        try
        {
            nbt_file.LoadFile( full_file_name, false );
            NbtCompound root_nbt = nbt_file.RootTag;

            NbtTag q_tag = nbt_file.Query( "/level/blocks" );
            short[] blocks = byte_to_short_array( CLZF2.Decompress( ( ( NbtByteArray )q_tag ).Value ) );
            q_tag = nbt_file.Query( "/level/hsize" );
            short hsize = ( ( NbtShort )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/vsize" );
            short vsize = ( ( NbtShort )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/field_x" );
            int field_x = ( ( NbtInt )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/field_z" );
            int field_z = ( ( NbtInt )q_tag ).Value;

            FlexiMapField fmap = new FlexiMapField( hsize, vsize, blocks, field_x, field_z );

            return fmap;
        }
        catch ( System.IO.FileNotFoundException e )
        {
            Debug.Log( "file error" );
            return null;
        }
        catch ( System.NullReferenceException e )
        {
            Debug.Log( "file error null reference" );

            System.IO.File.Delete( full_file_name );
            return null;
        }
    }


    /// <summary>
    /// Stores only scalar header values; no block data or compression is involved.
    /// </summary>
    public static void save_map_header( string file_name, FlexiMapHeader level_data )
    {
        NbtFile nbt_file = new NbtFile()
            {
                RootTag = new NbtCompound( "level" )
                {
                    new NbtString( "folder_name", level_data.folder_name ),
                    new NbtInt( "fld_max", level_data.fld_max ),
                    new NbtInt( "chunk_size", level_data.chunk_size ),
                    new NbtInt( "chunk_h_max", level_data.chunk_h_max ),
                    new NbtInt( "chunk_v_max", level_data.chunk_v_max )
                }
            };

        nbt_file.SaveFile( file_name, false );
    }


    /// <summary>
    /// Reads the five header tags back by path. Error handling matches load_field, including
    /// deleting the file on a NullReferenceException.
    /// </summary>
    static public FlexiMapHeader load_map_header( string file_name )
    {
        string full_file_name = file_name;
        NbtFile nbt_file = new NbtFile();

        try
        {
            nbt_file.LoadFile( full_file_name, false );
            NbtCompound root_nbt = nbt_file.RootTag;

            NbtTag q_tag = nbt_file.Query( "/level/folder_name" );
            string folder_name = ( ( NbtString )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/fld_max" );

            int fld_max = ( ( NbtInt )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/chunk_size" );
            int chunk_size = ( ( NbtInt )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/chunk_h_max" );
            int chunk_h_max = ( ( NbtInt )q_tag ).Value;

            q_tag = nbt_file.Query( "/level/chunk_v_max" );
            int chunk_v_max = ( ( NbtInt )q_tag ).Value;

            FlexiMapHeader fmap = new FlexiMapHeader( folder_name,
                                                        fld_max,
                                                        chunk_size,
                                                        chunk_h_max,
                                                        chunk_v_max
                                                        );

            return fmap;
        }
        catch ( System.IO.FileNotFoundException e )
        {
            Debug.Log( "file error" );
            return null;
        }
        catch ( System.NullReferenceException e )
        {
            Debug.Log( "file error null reference" );

            System.IO.File.Delete( full_file_name );
            return null;
        }
    }


    /// <summary>
    /// Compresses the plan's blocks like the other block arrays and stores the three extents as
    /// ints. The extents are not checked against blocks.Length on either save or load.
    /// </summary>
    public static void save_plan( string file_name, FlexiPlan level_data )
    {
        NbtFile nbt_file = new NbtFile()
            {
                RootTag = new NbtCompound( "level" )
                {
                    new NbtByteArray( "blocks", CLZF2.Compress( short_to_byte_array( level_data.blocks ) ) ),
                    new NbtInt( "x_size", level_data.x_size ),
                    new NbtInt( "y_size", level_data.y_size ),
                    new NbtInt( "z_size", level_data.z_size )
                }
            };

        nbt_file.SaveFile( file_name, false );
    }


    /// <summary>
    /// Mirrors save_plan, with the same null returns and the same file deletion on
    /// NullReferenceException as load_field.
    /// </summary>
    static public FlexiPlan load_plan( string file_name )
    {
        string full_file_name = file_name;
        NbtFile nbt_file = new NbtFile();

        try
        {
            nbt_file.LoadFile( full_file_name, false );
            NbtCompound root_nbt = nbt_file.RootTag;

            NbtTag q_tag = nbt_file.Query( "/level/blocks" );
            short[] blocks = byte_to_short_array( CLZF2.Decompress( ( ( NbtByteArray )q_tag ).Value ) );
            q_tag = nbt_file.Query( "/level/x_size" );
            int x_size = ( ( NbtInt )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/y_size" );
            int y_size = ( ( NbtInt )q_tag ).Value;
            q_tag = nbt_file.Query( "/level/z_size" );
            int z_size = ( ( NbtInt )q_tag ).Value;

            FlexiPlan fp = new FlexiPlan( blocks, x_size, y_size, z_size );

            return fp;
        }
        catch ( System.IO.FileNotFoundException e )
        {
            Debug.Log( "file error" );
            return null;
        }
        catch ( System.NullReferenceException e )
        {
            Debug.Log( "file error null reference" );

            System.IO.File.Delete( full_file_name );
            return null;
        }
    }




    /// <summary>
    /// Encodes each short as the two bytes from BitConverter.GetBytes, in the machine's byte order,
    /// so the output is twice the input length. For example, 258 (0x0102) becomes 0x02, 0x01 on a
    /// little-endian machine. An empty input gives an empty array.
    /// </summary>
    static public byte[] short_to_byte_array( short[] short_array )
    {
        byte[] bytes_sub;
        byte[] byte_array = new byte[ short_array.Length * 2 ];

        for ( int i = 0; i < short_array.Length; i++ )
        {
            bytes_sub = System.BitConverter.GetBytes( short_array[ i ] );

            byte_array[ i * 2 ] = bytes_sub[ 0 ];
            byte_array[ i * 2 + 1 ] = bytes_sub[ 1 ];
        }

        return byte_array;
    }


    /// <summary>
    /// Inverse of short_to_byte_array: calls BitConverter.ToInt16 at every even offset with the
    /// same machine byte order, so 0x02, 0x01 reads back as 258 on a little-endian machine. Expects
    /// an even length, as short_to_byte_array produces.
    /// </summary>
    static public short[] byte_to_short_array( byte[] byte_array )
    {
        short[] short_array = new short[ byte_array.Length / 2 ];

        for ( int i = 0; i < byte_array.Length; i = i + 2 )
        {
            short_array[ i / 2 ] = System.BitConverter.ToInt16( byte_array, i );
        }

        return short_array;
    }
}
