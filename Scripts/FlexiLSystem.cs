/*
 * Generates a square city map texture. Roads grow from the center in four directions through
 * FlexiLBranch, then buildings are scattered beside the roads as square coloured blocks. All state
 * is static, and FlexiLBranch shares texture, so get_lsystem_road_tex must create the texture
 * before any other method is used. The finished texture is passed to FlexiPainter.store with
 * "_lsystem" and returned.
 */
using UnityEngine;

public class FlexiLSystem {

    /// <summary>
    /// Building footprint unit: placed buildings are 1 or 2 of these wide.
    /// </summary>
    public static int road_size = 8;
    /// <summary>
    /// Reset to 8 in execute; get_color_by_size compares sizes against multiples of it.
    /// </summary>
    public static int bldg_base_size = 8;

    /// <summary>
    /// Copied from the caller in execute; FlexiLBranch stops recursing at this generation.
    /// </summary>
    public static int max_generation = 0;

    public static Texture2D texture;

    public static Texture2D get_lsystem_road_tex( int p_size, int p_max_gene ) {
        // ARGB32 without mipmaps; point filtering avoids blending neighbouring pixels when the
        // texture is sampled.
        texture = new Texture2D( p_size, p_size, TextureFormat.ARGB32, false );
        texture.filterMode = FilterMode.Point;

        FlexiPainter.fill( texture, Color.white );

        execute( p_max_gene, FlexiDataPixel.PIXEL_ROAD_CITY );

        execute_put_objs();

        FlexiPainter.store( texture, "_lsystem" );

        return ( texture );
    }

    public static void execute( int p_max_gene, Color p_road_col ) {
        max_generation = p_max_gene;
        // Integer halves, so a 128-pixel texture starts at (64,64).
        Vector2 l_center = new Vector2( texture.width / 2, texture.height / 2 );
        FlexiDataPixel l_data = FlexiDataPixel.get_data_by_color( p_road_col );

        bldg_base_size = 8;
        // The center block is painted first, then four roots of length 10 go up, right, down and
        // left, using the road colour's width from FlexiDataPixel.
        FlexiDataPixel.put_obj_simply( texture, (int)l_center.x, (int)l_center.y, l_data.width, p_road_col );
        
        FlexiLBranch l_branch_up = new FlexiLBranch( 0, 0, l_center, 10, p_road_col, l_data.width );
        l_branch_up.paint_own_line();

        texture.Apply();

        FlexiLBranch l_branch_right = new FlexiLBranch( 0, 1, l_center, 10, p_road_col, l_data.width );
        l_branch_right.paint_own_line();

        texture.Apply();

        FlexiLBranch l_branch_down = new FlexiLBranch( 0, 2, l_center, 10, p_road_col, l_data.width );
        l_branch_down.paint_own_line();

        texture.Apply();

        FlexiLBranch l_branch_left = new FlexiLBranch( 0, 3, l_center, 10, p_road_col, l_data.width );
        l_branch_left.paint_own_line();

        texture.Apply();
    }

    public static void paint_dot( int p_x, int p_y, Color p_color ) {
        texture.SetPixel( p_x, p_y, p_color );
    }

    public static void execute_put_objs() {
        for ( int n_x = 0; n_x < texture.width; n_x ++ ) {

            for ( int n_z = 0; n_z < texture.height; n_z ++ ) {
                // About half of all pixels are tried as a building origin.
                if ( Random.value > 0.5f ) {

                    int l_space_level = get_space_level( n_x, n_z, 3 ); // this 3 means maxium, it changes 1,2 or 3
                    if ( l_space_level == 0 ) continue;

                    // ceil(rand × (level − 0.1)) gives 1..level; clamping to 1..2 and multiplying
                    // by road_size gives 8 or 16. For example, level 3 with rand 0.9 gives
                    // ceil(2.61) = 3, clamped to 2, so size 16.
                    int l_size = Mathf.CeilToInt(Random.value * (l_space_level - 0.1f)); // generate num 1~max space level
                    l_size = Mathf.Clamp( l_size, 1, 2 ) * road_size;

                    // A spot with no road on any side is skipped; otherwise the side found sets
                    // the building's rotation.
                    int l_road_next_dir = is_road_next( n_x, n_z, l_size );

                    if ( l_road_next_dir == -1 ) {
                        continue;
                    } else {
                        put_obj( n_x, n_z, l_size, get_color_by_size(l_size), l_road_next_dir );
                    }
                }
            }
        }

        texture.Apply();
    }

    /// <summary>
    /// Checks left of and below the origin pixel, then right and above just past the far edge of
    /// the p_size square, in that order. It returns the first match as branch codes 3, 2, 1, 0, or
    /// -1 when none match.
    /// </summary>
    public static int is_road_next( int p_x, int p_z, int p_size ) {
        if ( p_x - 1 >= 0 && FlexiDataPixel.is_road( texture.GetPixel( p_x - 1, p_z ) ) ) {
            // left
            return ( 3 );
        } else if ( p_z - 1 >= 0 && FlexiDataPixel.is_road( texture.GetPixel( p_x, p_z - 1 ) ) ) {
            // down
            return ( 2 );
        } else if ( p_x + p_size < texture.width && FlexiDataPixel.is_road( texture.GetPixel( p_x + p_size, p_z ) ) ) {
            // right
            return ( 1 );
        } else if ( p_z + p_size < texture.height && FlexiDataPixel.is_road( texture.GetPixel( p_x, p_z + p_size ) ) ) {
            // up
            return ( 0 );
        }

        return ( -1 );
    }

    public static bool is_enough_space( int p_x, int p_y, int p_size ) {
        // Here p_size counts road_size units, while the ignore_over variant below takes pixels.
        return ( FlexiDataPixel.is_enough_space( texture, p_x, p_y, p_size * road_size ) );
    }

    public static bool is_enough_space_ignore_over( int p_x, int p_y, int p_size ) {
        return ( FlexiDataPixel.is_enough_space_ignore_over( texture, p_x, p_y, p_size ) );
    }

    /// <summary>
    /// Tries sizes 1..p_size and returns the last that fits, or 0 if even 1 fails. If every size
    /// fits, the loop exits with l_size at p_size + 1, so 4 is returned for p_size 3; the caller's
    /// clamp absorbs this.
    /// </summary>
    public static int get_space_level( int p_x, int p_y, int p_size ) {
        int l_size = 1;
        for ( ; l_size <= p_size; l_size ++ ) {
            if ( ! is_enough_space( p_x, p_y, l_size ) ) {
                return ( l_size - 1 );
            }
        }

        return ( l_size );
    }

    /// <summary>
    /// With both sizes at 8, execute_put_objs produces only 8 and 16: red, or a random building
    /// colour from FlexiDataPixel. The other branches match larger multiples.
    /// </summary>
    public static Color get_color_by_size( int p_size ) {
        if ( p_size == bldg_base_size ) {
            return ( Color.red );
        } else if ( p_size == bldg_base_size * 2 ) {
            return ( FlexiDataPixel.get_random_color_by_type_and_size( FlexiDataPixel.OBJ_TYPE_BLDG, bldg_base_size * 2 ) );
        } else if ( p_size == bldg_base_size * 3 ) {
            return ( Color.yellow );
        } else if ( p_size == bldg_base_size * 4 ) {
            return ( Color.black );
        } else if ( p_size == bldg_base_size * 5 ) {
            return ( Color.blue );
        } else {
            return ( Color.cyan );
        }
    }

    /// <summary>
    /// The origin pixel carries the rotation in its alpha; every other pixel of the square gets
    /// alpha 0.5.
    /// </summary>
    public static void put_obj( int p_x, int p_y, int p_size, Color p_col, int p_rot_type ) {
        for ( int n_x = 0; n_x < p_size; n_x ++ ) {
            for ( int n_z = 0; n_z < p_size; n_z ++ ) {
                Color l_col = p_col;
                if ( ! ( n_x == 0 && n_z == 0 ) ) {
                    l_col.a = 0.5f;
                } else {
                    l_col.a = FlexiDataPixel.get_alpha_from_rotation_type( p_rot_type );
                }
                paint_dot( p_x + n_x, p_y + n_z, l_col );
            }
        }
    }
}
