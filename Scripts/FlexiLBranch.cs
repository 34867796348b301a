/*
 * Grows road lines on the shared FlexiLSystem.texture. A branch paints size-wide blocks step by
 * step in one of four directions, then spawns two children from its end: one turned clockwise and
 * one continuing straight, until FlexiLSystem.max_generation is reached. Every descendant inherits
 * its root's start point and direction, and id_draw_range keeps it inside that root's quadrant. A
 * branch stops at the first step that lacks space, leaves the texture or leaves the quadrant, and
 * such a branch spawns no children.
 */
using UnityEngine;

public class FlexiLBranch {

    /// <summary>
    /// Root direction and start, copied to descendants by set_init_info; they define the allowed
    /// quadrant.
    /// </summary>
    int init_direction_type;
    Vector2 init_start_pos;

    int direction_type;
    Vector2 start_pos;
    int length;
    Vector2 end_pos;
    Color color;
    int size;
    int generation;

    public FlexiLBranch( int p_generation, int p_direction_type, Vector2 p_start_pos, int p_length, Color p_color, int p_size ) {
        generation = p_generation;
        direction_type = p_direction_type;
        start_pos = p_start_pos;
        length = p_length;
        color = p_color;
        size = p_size;

        // Only a root records itself here; children receive the root's values through
        // set_init_info right after construction.
        if ( p_generation == 0 ) {
            init_direction_type = p_direction_type;
            init_start_pos = p_start_pos;
        }
    }

    public void set_init_info( int p_direction_type, Vector2 p_start_pos ) {
        init_direction_type = p_direction_type;
        init_start_pos = p_start_pos;
    }

    /// <summary>
    /// Quadrant test relative to the root start, with direction codes 0 up, 1 right, 2 down, 3
    /// left. Each case includes one edge and excludes the other, so the quadrants never overlap.
    /// With start (64,64), the point (64,65) belongs to up and (65,64) to right.
    /// </summary>
    public bool id_draw_range( int p_x, int p_y ) {
        if ( init_direction_type == 0 ) {
            if ( p_x >= init_start_pos.x && p_y > init_start_pos.y ) {
                return ( true );
            }
        } else if ( init_direction_type == 1 ) {
            if ( p_x > init_start_pos.x && p_y <= init_start_pos.y ) {
                return ( true );
            }
        } else if ( init_direction_type == 2 ) {
            if ( p_x <= init_start_pos.x && p_y < init_start_pos.y ) {
                return ( true );
            }
        } else if ( init_direction_type == 3 ) {
            if ( p_x < init_start_pos.x && p_y >= init_start_pos.y ) {
                return ( true );
            }
        }

        return ( false );
    }

    public void paint_own_line() {
        // With max_generation 0, not even root branches paint.
        if ( generation >= FlexiLSystem.max_generation ) {
            return;
        }

        int l_x = 0;
        int l_z = 0;

        // Step n lands n × size pixels from start_pos, so consecutive blocks sit size apart;
        // length 10 at size 8 reaches 80 pixels out.
        for ( int n_i = 1; n_i < length + 1; n_i ++ ) {
            if ( direction_type == 0 ) { //up
                l_x = (int)start_pos.x;
                l_z = (int)start_pos.y + n_i * size;
            } else if ( direction_type == 1 ) { //right
                l_x = (int)start_pos.x + n_i * size;
                l_z = (int)start_pos.y;
            } else if ( direction_type == 2 ) { // down
                l_x = (int)start_pos.x;
                l_z = (int)start_pos.y - n_i * size;
            } else if ( direction_type == 3 ) { // left
                l_x = (int)start_pos.x - n_i * size;
                l_z = (int)start_pos.y;
            } else {
                l_x = 0;
                l_z = 0;
            }

            // The space check runs before the bounds and quadrant test.
            if ( ! FlexiDataPixel.is_enough_space_ignore_over( FlexiLSystem.texture, l_x, l_z, size ) ) {
                return;
            }

            if ( l_x < 0 || l_z < 0 || l_x >= FlexiLSystem.texture.width || l_z >= FlexiLSystem.texture.height || ! id_draw_range( l_x, l_z ) ) {
                return ;
            }

            FlexiDataPixel.put_obj_simply( FlexiLSystem.texture, l_x, l_z, size, color );
        }

        // Reached only when every step was drawn; end_pos is the last block's position, and the
        // children start there.
        end_pos = new Vector2( l_x, l_z );

        // Apply pushes the painted pixels to the texture before the children draw.
        FlexiLSystem.texture.Apply();

        Color l_col = color;

        // Integer Random.Range excludes the upper bound: generation 0 gives lengths 5..14 and
        // generation 2 gives 5..20.
        int l_next_length = UnityEngine.Random.Range( 5, 15 + generation * 3 );
        FlexiLBranch l_branch_up = new FlexiLBranch( generation + 1, get_next_direction( direction_type ), end_pos, l_next_length, l_col, size );
        l_branch_up.set_init_info( init_direction_type, init_start_pos );
        l_branch_up.paint_own_line();

        l_next_length = UnityEngine.Random.Range( 5, 15 + generation * 3 );
        FlexiLBranch l_branch_left = new FlexiLBranch( generation + 1, direction_type, end_pos, l_next_length, l_col, size );
        l_branch_left.set_init_info( init_direction_type, init_start_pos );
        l_branch_left.paint_own_line();
    }

    public static void paint_dot( int p_x, int p_y, Color p_color ) {
        FlexiLSystem.texture.SetPixel( p_x, p_y, p_color );
    }

    /// <summary>
    /// Turns clockwise through 0 up, 1 right, 2 down, 3 left, wrapping 3 back to 0.
    /// </summary>
    public int get_next_direction( int p_direction ) {
        if ( p_direction == 3 ) {
            return ( 0 );
        } else {
            return ( p_direction + 1 );
        }
    }
}
