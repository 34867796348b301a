/*
 * Textures a small pickup mesh from a tile atlas and handles the pickup when something enters its
 * trigger. set_uv maps a block type to an atlas tile through flexi_block_util.block_uvs. calcUVs
 * turns the tile index into inset UV bounds, which are then written to the mesh's 24 UV entries,
 * four per face. OnTriggerEnter gives ammo, health or the stored block type as an item, depending
 * on the flags, and then destroys the object.
 */
using UnityEngine;

public class uv_texture_cs : MonoBehaviour
{

    public float TEXTURE_SIZE = 256;
    public float TEXTURE_VOXEL_SIZE = 16;

    public float uvBase;
    public float maxvi = 24;

    /// <summary>
    /// This array is static, so every instance shares it as scratch space; set_uv fills it through
    /// calcUVs and reads it immediately afterward.
    /// </summary>
    public static float[] uvs = new float[4];

    public bool is_item = false;
    public bool is_ammo = false;
    public bool is_health = false;
    public bool is_titan_call = false;

    public GameObject mes_prefab;

    int bk_type;

    // Use this for initialization
    void Start ()
    {
        // The flags are checked independently, so if several are set the last set_uv call wins.
        // With none set, no UVs are assigned here and bk_type stays 0 until set_uv is called
        // elsewhere.
        if ( is_ammo )
        {
            set_uv( 198 );
        }
        if ( is_health )
        {
            set_uv( 197 );
        }
        if ( is_titan_call )
        {
            set_uv( 206 );
        }
    }


    public void set_uv( int type )
    {
        bk_type = type;
        Mesh mesh = ((MeshFilter)GetComponent( typeof( MeshFilter ) )).mesh;

        Vector2[] uv = new Vector2[ (int)maxvi ];

        // Only the remainder modulo 10000 indexes block_uvs, so 10198 and 198 give the same tile.
        // This reduced value is also what a generic item pickup adds to the slot.
        bk_type %= 10000;

        int[] uvs_array = flexi_block_util.block_uvs[ bk_type ];
        calcUVs( uvs_array[ 0 ], uvs );

        // With the defaults, FULL_UV is 1 / (256 / 16) = 0.0625. Starting from uvBase 0, adding
        // 0.0625 reaches the threshold and resets uvBase to 0, so ub stays 0.
        float FULL_UV = 1 / ( TEXTURE_SIZE / TEXTURE_VOXEL_SIZE );

        uvBase += FULL_UV;
        if ( uvBase >= FULL_UV )
            uvBase = 0;

        float ub= uvBase;

        float vb = 0f;

        // maxvi / 4 gives six faces. Index 1 fills entries 4 to 11, covering two faces, so index 2
        // is skipped. Index 0 and indices 3 to 5 each fill their own four entries, and the two
        // groups use different corner orders.
        for ( int index = 0; index < ( maxvi / 4.0f ); index++ )
        {
            if ( index == 1 )
            {
                uv[ index * 4 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 1 ] + vb ); // red
                uv[ index * 4 + 1 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 1 ] + vb ); // green
                uv[ index * 4 + 5 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 3 ] + vb ); // blue
                uv[ index * 4 + 4 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 3 ] + vb ); // pink
                uv[ index * 4 + 2 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 1 ] + vb ); // red
                uv[ index * 4 + 3 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 1 ] + vb ); // green
                uv[ index * 4 + 7 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 3 ] + vb ); // blue
                uv[ index * 4 + 6 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 3 ] + vb ); // pink
                continue;
            }

            if ( index == 2 )
            {
                continue;
            }

            if ( index == 0 )
            {
                uv[ index * 4 + 1 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 1 ] + vb ); // red
                uv[ index * 4 + 3 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 1 ] + vb ); // green
                uv[ index * 4 + 2 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 3 ] + vb ); // blue
                uv[ index * 4 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 3 ] + vb ); // pink
            }
            else if ( index >= 3 )
            {
                uv[ index * 4 + 3 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 1 ] + vb ); // red
                uv[ index * 4 + 1 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 3 ] + vb ); // green
                uv[ index * 4 + 2 ] = new Vector2( uvs[ 2 ] + ub, uvs[ 1 ] + vb ); // blue
                uv[ index * 4 ] = new Vector2( uvs[ 0 ] + ub, uvs[ 3 ] + vb ); // pink
            }
        }

        mesh.uv = uv;
    }



    /// <summary>
    /// Tiles are numbered left to right starting from the top row, in a 16 by 16 grid with the
    /// defaults. For i = 35 this gives column 3, row 2 and unit size 0.0625, so u runs from 0.1885
    /// to 0.249 and v from 0.8135 to 0.874. Each edge is inset by eps so sampling stays inside the
    /// tile.
    /// </summary>
    public void calcUVs( int i, float[] uvs )
    {
        int numColumns = (int)( TEXTURE_SIZE / TEXTURE_VOXEL_SIZE );
        int xColumn = i % numColumns;
        int yRow = i / numColumns;

        float unitSize = 1.0f / numColumns;
        float eps = 0.001f;

        uvs[ 0 ] = ( xColumn * unitSize ) + eps;
        uvs[ 1 ] = 1.0f - ( yRow * unitSize ) - unitSize + eps;

        uvs[ 2 ] = uvs[ 0 ] + unitSize - eps - eps;
        uvs[ 3 ] = uvs[ 1 ] + unitSize - eps - eps;
    }


    /// <summary>
    /// Only objects flagged is_item react. Ammo tries up to 100 random weapon indices to find one
    /// the player owns. Random.Range(0, Count - 0.01), floored, yields 0 to Count - 1; for example,
    /// 0 to 2 for three weapons. The pickup is destroyed even if no owned weapon was found.
    /// </summary>
    void OnTriggerEnter( Collider other )
    {
        if ( is_item )
        {
            if ( is_ammo )
            {
                GameObject target_weapon = null;
                for ( int i = 0; i < 100; i++ )
                {
                    int r_num = (int) Mathf.Floor( Random.Range( 0, vp_FPSCamera.SP.m_Weapons.Count - 0.01f ) );
                    target_weapon = vp_FPSCamera.SP.m_Weapons[ r_num ];
                    
                    vp_FPSShooter v_shooter = target_weapon.GetComponent<vp_FPSShooter>();
                    if ( !v_shooter.is_own )
                    {
                        continue;
                    }

                    target_weapon.SendMessage( "get_weapon_magazine", SendMessageOptions.DontRequireReceiver );
                    flexi_game_ui_cs.SP.disp_ammo_message( v_shooter.weapon_id, (int)v_shooter.AmmoMaxCount );
                    other.gameObject.SendMessage( "play_ammo_sound", SendMessageOptions.DontRequireReceiver );

                    break;
                }

                Destroy(this.gameObject);
            }
            else if ( is_health )
            {
                // Health cures 10 and shows the pickup message with 197, the same value Start uses
                // for the health tile.
                vp_FPSPlayer.SP.gameObject.SendMessage( "Cure", 10, SendMessageOptions.DontRequireReceiver );
                flexi_game_ui_cs.SP.disp_ammo_message( 197, 10 );

                other.gameObject.SendMessage( "play_item_sound", SendMessageOptions.DontRequireReceiver );

                Destroy(this.gameObject);
            }
            else
            {
                // In edit mode the item is not added to the slots, but the sound still plays and
                // the pickup is still removed.
                if ( !FmStatSharp.is_edit_mode )
                {
                    UserPlayer.local_player.add_item_to_slot( bk_type, 1 );
                    FlexiGameController.SP.refresh_slots();
                }
                
                other.gameObject.SendMessage( "play_item_sound", SendMessageOptions.DontRequireReceiver );

                Destroy( this.gameObject );
            }
        }   
    }
}
