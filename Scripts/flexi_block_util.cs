/*
 * Builds and serves per-block lookup tables for a block grid. load_block_data copies each
 * definition from FlexiBlockData into static arrays: hit points, six texture tile numbers and
 * several flags. It then precomputes corner positions for seven shapes in four quarter-turn
 * rotations and calls BlockSurfaceData to cache the drawing tables. Cell values carry a rotation
 * in their ten-thousands digit, so most queries split a value with / 10000 and % 10000 before
 * indexing. is_draw_surface combines the rotation, shape and face-pattern tables to decide whether
 * the face between two neighbouring cells is drawn. All state is static, and the array queries
 * need load_block_data to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public static class flexi_block_util
{
	/// <summary>
	/// These are block ids, the values that cell values hold below 10000, with rotation added in
	/// multiples of 10000. Several constants are also used as plain numbers in this class:
	/// TEXTURE_WI (16) as the tile-row width in calc_uv_num, IRON_ORE (15) as the default hit
	/// points, and STATIONAL_LAVA (11) as the row length of the draw table.
	/// </summary>
	public const int NONE = -1, AIR = 0, STONE = 1, GRASS = 2, DIRT = 3, COBBLE_STONE = 4,
		WOODEN_PLANK = 5, SAPLING=6, BEDROCK =7, WATER = 8, STATIONAL_WATER = 9, LAVA = 10, STATIONAL_LAVA =11,
		SAND = 12, GRAVEL = 13, GOLD_ORE = 14, IRON_ORE = 15, COAL_ORE = 16, WOOD = 17, LEAVES = 18, SPONGE = 19,
		GLASS = 20, LAPIS_ORE = 21, LAPIS_BLOCK = 22, DISPENSER = 23, SANDSTONE = 24, NOTE_BLOCK = 25, b1A_BLOCK = 26, b1B_BLOCK = 27,
		b1C_BLOCK = 28, b1D_BLOCK = 29, b1E_BLOCK = 30, b1F_BLOCK = 31, b20_BLOCK = 32, b21_BLOCK = 33,b22_BLOCK = 34,WOOL = 35,
		b23_BLOCK = 36, YELLOW_FLOWER = 37, RED_ROSE = 38, BROWN_MUSHROOM = 39, RED_MUSHROOM = 40, GOLD_BLOCK = 41, IRON_BLOCK = 42, DOUBLE_STONE_SLAB = 43,
		STONE_SLAB = 44, BRICK = 45, TNT = 46, BOOKSHELF = 47, MOSS_STONE = 48, OBSIDIAN = 49, TORCH = 50, FIRE = 51, MONSTER_SPAWNER = 52, WOODEN_STAIRS = 53,
		CHEST = 54, REDSTONE_WIRE = 55, DIAMOND_ORE = 56, DIAMOND_BLOCK = 57, WORKBENCH = 58, CROPS = 59, SOIL = 60, FUMACE = 61, BURNING_FUMACE = 62, SIGN_POST = 63,
		WOODEN_DOOR = 64, LADDER = 65, MINECART_TRACKS = 66, COBBLESTONE_STAIRS = 67, WALL_SIGN = 68, LEVER = 69, STONE_PRESSURE_PLATE = 70, IRON_DOOR = 71, WOODEN_PRESSURE_PLATE = 72,
		REDSTONE_ORE = 73, GLOWING_REDSTONE_ORE = 74, REDSTONE_TORCH_OFF = 75, RED_STONE_TORCH_ON = 76, STONE_BUTTON = 77, SNOW = 78, ICE = 79, SNOW_BLOCK = 80,
		CACTUS = 81, CLAY = 82, SUGAR_CANE = 83, JUKEBOX = 84, FENCE = 85, PUMPKIN = 86, NETHERRACK = 87, SOUL_SAND = 88, GLOWSTONE = 89, PORTAL = 90,
		JACK_O_LANTEM = 91, CAKE_BLOCK = 92,
		ORANGE_STONE = 93, HOUSE_ROOF = 94, BEIGE_WALL = 95, DUST_BRICK = 96, MILD_STONE = 97,PURPLE_BLOCK = 98,CRATE = 99,
		DEAGLE = 100,SHOTGUN = 101,MP5 = 102,KNIFE = 103,PLAN_OBJ = 104,RPG = 105,GRENADE= 106,M16 = 107,
		AK47 = 108, GRENADE_LAUNCHER = 109, SENTRY_GUN = 110, SNIPER = 111, TITAN_MSG = 112, TITAN_GL = 113, TITAN_FIRE=114, TITAN_MSL = 115,
		FIRE_GUN = 116, FIRE_GRENADE = 117, AXE = 118,
		IRON_FENCE = 120, SATELLITE = 121, INVISIBLE_WALL = 122, GREEN_COVER = 123, SAND_BAG = 124, STONE_STAIRS = 125, DIRT_STAIRS = 126, WHITE_STAIRS = 127, SAND_STAIRS = 128,
		NPC_1 = 170,HEALTH_PACK = 197,AMMO = 198, ENEMY_SPAWN = 199,BELT_UP = 200,BELT_DOWN = 201,BELT_LEFT = 202,BELT_RIGHT = 203,
		TNT_GENE = 204,PLAYER_SPAWN = 205,TITAN_CALL = 206,CLEAR_TOOL = 207,SCAN_TOOL = 208,
		HELI_CALL = 209,CAR_CALL = 210,DARK_GLASS = 211, COMMON_SPAWN = 212,CONTROL_POINT = 213,
		HAND_B = 130,HAND_G = 131,HAND_R = 132,
		MGUN_B = 133, MGUN_G = 134,MGUN_R = 135,
		TWAY_B = 136, TWAY_G = 137,TWAY_R = 138,
		RIFLE_B = 139,RIFLE_G = 140, RIFLE_R = 141,
		GL_B = 142, GL_G = 143, GL_R = 144,
		CHAIN_B = 145, CHAIN_G = 146, CHAIN_R = 147,
		FAMAS = 148,P90 = 149,MINIGUN = 150, SMAW = 151, M99SNIPER =152,
		AR_WILL = 153, AR_AA12 = 154, POISON = 255,
		VCL_MG = 155, VCL_ROCKET = 156, HANDGUN = 157, G17 = 158, UZI = 159,
		G36 = 220,AWP = 221,
		WHITE_HF_TRI = 160, WHITE_UP_HF_TRI = 161, STONE_HF_TRI = 162, STONE_UP_HF_TRI = 163,COBBLE_HF_TRI = 164,COBBLE_UP_HF_TRI = 165,STONE_POLE = 166,WOODEN_PLANK_POLE = 167, COBBLE_HF = 168,
		SF_PANEL =230,TEXTURE_WI =16;
	/// <summary>
	/// This is the exclusive bound used by the guarded accessors: a value passes when value % 10000
	/// is below 258.
	/// </summary>
	public const int max_block = 258;

	/// <summary>
	/// Hit points are stored as bytes, so in C#'s default unchecked context an hp of 300 is stored
	/// as 44.
	/// </summary>
	public static byte[] block_hps;
	/// <summary>
	/// Each block id gets six tile numbers from calc_uv_num, one per face index 0 to 5; face 2 also
	/// picks the icon in get_block_sprite.
	/// </summary>
	public static int[][] block_uvs;
	public static bool[] block_rotatable;
	public static bool[] block_weapon;
	public static bool[] block_translate;
	public static bool[] block_object;
	/// <summary>
	/// When a neighbour has this flag set, is_draw_surface always draws the face against it; the
	/// value depends on edit mode at load time.
	/// </summary>
	public static bool[] block_real_obj;
	public static bool[] block_unbreakable;
	/// <summary>
	/// Shapes 1 to 7 address block_shape_verts; any shape value also addresses block_shape_ptn at
	/// shape * 6.
	/// </summary>
	public static int[] block_shape;
	/// <summary>
	/// This is a flat table of 7 shapes × 4 rotations × 8 corners, addressed through
	/// to_shape_vert_index.
	/// </summary>
	public static Vector3[] block_shape_verts;
	public static bool is_block_data_loaded = false;
	/// <summary>
	/// load_block_data does not allocate this array or block_shape_ptn itself, so both must be set
	/// before is_draw_surface runs.
	/// </summary>
	public static bool[] block_draw;

	/// <summary>
	/// Holds one face pattern per (shape, face index) pair, addressed by to_block_shape_ptn_index.
	/// </summary>
	public static int[] block_shape_ptn;

	/// <summary>
	/// Allocates the per-id arrays, copies every non-null definition for ids 0 to max_block - 1,
	/// then builds the shape and drawing tables. Flags that depend on FmStatSharp.is_edit_mode are
	/// captured here and change only when this runs again.
	/// </summary>
	public static void load_block_data()
	{
		// Each array holds max_block - 1 = 257 entries.
		block_hps = new byte[max_block-1];
		block_uvs = new int[max_block-1][];
		block_rotatable = new bool[max_block-1];
		block_weapon = new bool[max_block-1];
		block_translate = new bool[max_block-1];
		block_object = new bool[max_block-1];
		block_real_obj = new bool[max_block-1];
		block_unbreakable = new bool[max_block-1];
		block_shape = new int[max_block-1];

		FlexiBlock block;
		for(int i = 0; i < max_block; i ++){
			block = FlexiBlockData.GetFlexiBlock (i);
			// Ids with no definition keep the defaults: hp 0, null uvs, every flag false and shape
			// 0.
			if (block != null) {
				set_block_vals (block);
			}
		}

		// These builds run only after every definition is copied, and is_block_data_loaded is set
		// last, so a true flag means all tables here are built.
		cash_block_shape_info ();
		cash_block_draw_info ();
		cash_block_shape_ptn_info ();

		is_block_data_loaded = true;
	}

	/// <summary>
	/// Writes one definition into every per-id array at p_block.block_id, which must fall within
	/// the arrays' 257 entries.
	/// </summary>
	public static void set_block_vals(FlexiBlock p_block){
		// An hp of -1 stores IRON_ORE's value, 15; any other value is cast straight to byte.
		if (p_block.hp == -1) {
			block_hps [p_block.block_id] = (byte)IRON_ORE;
		} else {
			block_hps [p_block.block_id] = (byte)p_block.hp;
		}

		block_uvs [p_block.block_id] = new int[6];

		// In edit mode, a set edit_h0 gives all six faces the single edit_h0/edit_v0 tile; only
		// when edit_h0 is -1 do the normal face rules apply.
		if(FmStatSharp.is_edit_mode){
			if (p_block.edit_h0 == -1) {
				// An h1 of -1 marks a one-tile block, so all six faces take the h0/v0 tile.
				if (p_block.h1 == -1) {
					for (int i = 0; i < 6; i++) {
						block_uvs [p_block.block_id] [i] = calc_uv_num (p_block.h0, p_block.v0);
					}
				} else {
					// Otherwise each face index 0 to 5 takes its own hN/vN pair.
					block_uvs [p_block.block_id] [0] = calc_uv_num (p_block.h0, p_block.v0);
					block_uvs [p_block.block_id] [1] = calc_uv_num (p_block.h1, p_block.v1);
					block_uvs [p_block.block_id] [2] = calc_uv_num (p_block.h2, p_block.v2);
					block_uvs [p_block.block_id] [3] = calc_uv_num (p_block.h3, p_block.v3);
					block_uvs [p_block.block_id] [4] = calc_uv_num (p_block.h4, p_block.v4);
					block_uvs [p_block.block_id] [5] = calc_uv_num (p_block.h5, p_block.v5);
				}
			} else {
				for (int i = 0; i < 6; i++) {
					block_uvs [p_block.block_id] [i] = calc_uv_num (p_block.edit_h0, p_block.edit_v0);
				}
			}
		}else{
			if(p_block.h1 == -1){
				for(int i = 0; i < 6; i ++){
					block_uvs [p_block.block_id] [i] = calc_uv_num (p_block.h0,p_block.v0);
				}
			}else{
				block_uvs [p_block.block_id] [0] = calc_uv_num (p_block.h0,p_block.v0);
				block_uvs [p_block.block_id] [1] = calc_uv_num (p_block.h1,p_block.v1);
				block_uvs [p_block.block_id] [2] = calc_uv_num (p_block.h2,p_block.v2);
				block_uvs [p_block.block_id] [3] = calc_uv_num (p_block.h3,p_block.v3);
				block_uvs [p_block.block_id] [4] = calc_uv_num (p_block.h4,p_block.v4);
				block_uvs [p_block.block_id] [5] = calc_uv_num (p_block.h5,p_block.v5);
			}
		}

		// These integer fields map to bools, and any value other than 1 reads as false.
		if (p_block.is_weapon == 1) {
			block_weapon [p_block.block_id] = true;
		} else {
			block_weapon [p_block.block_id] = false;
		}
	
		if (p_block.is_rotatable == 1) {
			block_rotatable [p_block.block_id] = true;
		} else {
			block_rotatable [p_block.block_id] = false;
		}

		if (p_block.is_translate == 1) { 
			block_translate [p_block.block_id] = true;
		} else {
			block_translate [p_block.block_id] = false;
		}

		if(p_block.is_object == 1){
			block_object [p_block.block_id] = true;
		}else{
			block_object [p_block.block_id] = false;
		}

		// A value of 1 applies only outside edit mode, and 2 applies in both modes. For example,
		// value 1 loaded in edit mode gives false, so is_draw_surface no longer treats that
		// neighbour as always drawable.
		if(p_block.is_real_obj == 1){
			if (FmStatSharp.is_edit_mode) {
				block_real_obj [p_block.block_id] = false;
			} else {
				block_real_obj [p_block.block_id] = true;
			}
		}else if(p_block.is_real_obj == 2){
			block_real_obj [p_block.block_id] = true;
		}else {
			block_real_obj [p_block.block_id] = false;
		}
			
		// The unbreakable flag is forced to false whenever data is loaded in edit mode.
		if(!FmStatSharp.is_edit_mode && p_block.is_unbreakable == 1){
			block_unbreakable [p_block.block_id] = true;
		}else{
			block_unbreakable [p_block.block_id] = false;
		}
			
		// The shape is copied unchecked; only values 1 to 7 have entries in block_shape_verts.
		block_shape [p_block.block_id] = p_block.shape;
	}

	/// <summary>
	/// Turns a tile column and row into a row-major tile number with 16 tiles per row: h 3, v 2
	/// gives 3 + 16 * 2 = 35. When both are -1 it returns 6; if only one is -1 the sum is still
	/// computed, so h -1, v 2 gives 31.
	/// </summary>
	private static int calc_uv_num(int p_h, int P_v){
		if (p_h == NONE && P_v == NONE) {
			return 6;
		}
		return p_h + TEXTURE_WI * P_v;
	}

	/// <summary>
	/// This guarded form takes a full cell value. It rejects NONE and anything below it, and any id
	/// at or over max_block, then strips the rotation: 20053 becomes 53.
	/// </summary>
	public static bool is_rotatable (int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t % 10000;
		return block_rotatable [t];
	}

	/// <summary>
	/// This unguarded form needs a plain id already in range. A cell value that still carries a
	/// rotation, such as 20053, indexes past the array.
	/// </summary>
	public static bool is_rotatable2(int t){
		return block_rotatable [t];
	}

	/// <summary>
	/// Uses the same guard and rotation stripping as is_rotatable.
	/// </summary>
	public static bool is_real_obj (int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t % 10000;
		return block_real_obj [t];
	}

	/// <summary>
	/// Unguarded, like is_rotatable2; is_draw_surface passes it an id already reduced with % 10000.
	/// </summary>
	public static bool is_real_obj2(int t){
		return block_real_obj [t];
	}

	public static bool is_object (int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t%10000;
		return block_object [t];
	}

	public static bool is_object2(int t){
		return block_object [t];
	}

	public static bool is_weapon (int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t%10000;
		return block_weapon [t];
	}

	public static bool is_weapon2(int t){
		return block_weapon [t];
	}

	public static bool is_translate(int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t%10000;
		return block_translate [t];
	}

	public static bool is_translate2(int t){
		return block_translate [t];
	}

	/// <summary>
	/// Returns 7 for blocks flagged translate and 0 for every other value, including values that
	/// is_translate rejects.
	/// </summary>
	public static int get_light_level(int t){
		if (is_translate(t)) {
			return 7;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Uses the same guard as is_rotatable; the result is false for any block loaded in edit mode.
	/// </summary>
	public static bool is_unbreakable (int t)
	{
		if (t <= NONE || t % 10000 >= max_block) {
			return false;
		}
		t = t % 10000;
		return block_unbreakable [t];
	}

	/// <summary>
	/// True for shapes 1, 3 and 4, the three shapes in cash_block_shape_info whose rear top corners
	/// 6 and 7 sit lower than the front top corners 2 and 3.
	/// </summary>
	public static bool is_tri_block(int t){
		if(t <= NONE || t % 10000 >= max_block){
			return false;
		}
		t = t % 10000;
		if (block_shape [t] == 1 || block_shape [t] == 3 || block_shape [t] == 4) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Allocates 224 corners and sets rotation 0 of each shape by hand, with slots 0–3 at the
	/// smaller or equal z and slots 4–7 at the larger. Each shape's rotations are derived right
	/// after its base corners are set; doing it the other way round would rotate zero vectors.
	/// </summary>
	public static void cash_block_shape_info () {
		block_shape_verts = new Vector3[7 * 4 * 8];
		// Shape 1 has a full base and a front top at height 1, with its rear top edge at height
		// 0.5 and z 0.5.
		block_shape_verts [to_shape_vert_index (1 , 0, 0)] = new Vector3 (0f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (1 , 0, 1)] = new Vector3 (1f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (1 , 0, 2)] = new Vector3 (1f, 1f, 0f);
		block_shape_verts [to_shape_vert_index (1 , 0, 3)] = new Vector3 (0f, 1f, 0f);
		block_shape_verts [to_shape_vert_index (1 , 0, 4)] = new Vector3 (0f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (1 , 0, 5)] = new Vector3 (1f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (1 , 0, 6)] = new Vector3 (1f, 0.5f, 0.5f);
		block_shape_verts [to_shape_vert_index (1 , 0, 7)] = new Vector3 (0f, 0.5f, 0.5f);
		cash_rot_based_shape_data (1);

		// Shape 2 puts all eight corners on z = back_depth = 0.004, which gives a flat full-size
		// square just off the cell face.
		float depth = 0.996f, back_depth = 0.004f,width = 1f, height = 1f;
		block_shape_verts [to_shape_vert_index (2 , 0, 0)] = new Vector3 (0f, 0f, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 1)] = new Vector3 (width, 0f, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 2)] = new Vector3 (width, height, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 3)] = new Vector3 (0f, height, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 4)] = new Vector3 (0f, 0f, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 5)] = new Vector3 (width, 0f, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 6)] = new Vector3 (width, height, back_depth);
		block_shape_verts [to_shape_vert_index (2 , 0, 7)] = new Vector3 (0f, height, back_depth);
		cash_rot_based_shape_data (2);

		// Shape 3 has its front top at half height and its rear top at a quarter height, at half
		// depth.
		block_shape_verts [to_shape_vert_index (3 , 0, 0)] = new Vector3 (0f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (3 , 0, 1)] = new Vector3 (width, 0f, 0f);
		block_shape_verts [to_shape_vert_index (3 , 0, 2)] = new Vector3 (width, height / 2f, 0f);
		block_shape_verts [to_shape_vert_index (3 , 0, 3)] = new Vector3 (0f, height / 2f, 0f);
		block_shape_verts [to_shape_vert_index (3 , 0, 4)] = new Vector3 (0f, 0f, width);
		block_shape_verts [to_shape_vert_index (3 , 0, 5)] = new Vector3 (width, 0f, width);
		block_shape_verts [to_shape_vert_index (3 , 0, 6)] = new Vector3 (width, height / 4f, width / 2f);
		block_shape_verts [to_shape_vert_index (3 , 0, 7)] = new Vector3 (0f, height / 4f, width / 2f);
		cash_rot_based_shape_data (3);

		// Shape 4 runs from full height at the front to half height at the back.
		block_shape_verts [to_shape_vert_index (4 , 0, 0)] = new Vector3 (0f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (4 , 0, 1)] = new Vector3 (width, 0f, 0f);
		block_shape_verts [to_shape_vert_index (4 , 0, 2)] = new Vector3 (width, height, 0f);
		block_shape_verts [to_shape_vert_index (4 , 0, 3)] = new Vector3 (0f, height, 0f);
		block_shape_verts [to_shape_vert_index (4 , 0, 4)] = new Vector3 (0f, 0f, width);
		block_shape_verts [to_shape_vert_index (4 , 0, 5)] = new Vector3 (width, 0f, width);
		block_shape_verts [to_shape_vert_index (4 , 0, 6)] = new Vector3 (width, height / 2f, width);
		block_shape_verts [to_shape_vert_index (4 , 0, 7)] = new Vector3 (0f, height / 2f, width);
		cash_rot_based_shape_data (4);

		// Shape 5 is a full-height column 0.3 wide, centred at x and z 0.5, so quarter turns map
		// it onto itself.
		block_shape_verts [to_shape_vert_index (5 , 0, 0)] = new Vector3 (0.35f, 0f, 0.35f);
		block_shape_verts [to_shape_vert_index (5 , 0, 1)] = new Vector3 (0.65f, 0f, 0.35f);
		block_shape_verts [to_shape_vert_index (5 , 0, 2)] = new Vector3 (0.65f, 1f, 0.35f);
		block_shape_verts [to_shape_vert_index (5 , 0, 3)] = new Vector3 (0.35f, 1f, 0.35f);
		block_shape_verts [to_shape_vert_index (5 , 0, 4)] = new Vector3 (0.35f, 0f, 0.65f);
		block_shape_verts [to_shape_vert_index (5 , 0, 5)] = new Vector3 (0.65f, 0f, 0.65f);
		block_shape_verts [to_shape_vert_index (5 , 0, 6)] = new Vector3 (0.65f, 1f, 0.65f);
		block_shape_verts [to_shape_vert_index (5 , 0, 7)] = new Vector3 (0.35f, 1f, 0.65f);
	
		cash_rot_based_shape_data (5);

		// Shape 6 is the lower half of the cell, and shape 7 below is the whole unit cube.
		block_shape_verts [to_shape_vert_index (6 , 0, 0)] = new Vector3 (0f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (6 , 0, 1)] = new Vector3 (1f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (6 , 0, 2)] = new Vector3 (1f, 0.5f, 0f);
		block_shape_verts [to_shape_vert_index (6 , 0, 3)] = new Vector3 (0f, 0.5f, 0f);
		block_shape_verts [to_shape_vert_index (6 , 0, 4)] = new Vector3 (0f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (6 , 0, 5)] = new Vector3 (1f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (6 , 0, 6)] = new Vector3 (1f, 0.5f, 1f);
		block_shape_verts [to_shape_vert_index (6 , 0, 7)] = new Vector3 (0f, 0.5f, 1f);
		cash_rot_based_shape_data (6);

		block_shape_verts [to_shape_vert_index (7 , 0, 0)] = new Vector3 (0f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (7 , 0, 1)] = new Vector3 (1f, 0f, 0f);
		block_shape_verts [to_shape_vert_index (7 , 0, 2)] = new Vector3 (1f, 1f, 0f);
		block_shape_verts [to_shape_vert_index (7 , 0, 3)] = new Vector3 (0f, 1f, 0f);
		block_shape_verts [to_shape_vert_index (7 , 0, 4)] = new Vector3 (0f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (7 , 0, 5)] = new Vector3 (1f, 0f, 1f);
		block_shape_verts [to_shape_vert_index (7 , 0, 6)] = new Vector3 (1f, 1f, 1f);
		block_shape_verts [to_shape_vert_index (7 , 0, 7)] = new Vector3 (0f, 1f, 1f);
		cash_rot_based_shape_data (7);


	}

	/// <summary>
	/// Valid arguments are p_shape 1–7, p_rot_num 0–3 and p_index 0–7; other values land on another
	/// shape's entries or outside the array.
	/// </summary>
	public static Vector3 get_block_shape_vec(int p_shape,int p_rot_num,int p_index){
		return block_shape_verts [to_shape_vert_index (p_shape, p_rot_num, p_index)];
	}

	/// <summary>
	/// Fills rotations 1, 2 and 3 at 90, 180 and 270 degrees from the rotation-0 corners of one
	/// shape.
	/// </summary>
	private static void cash_rot_based_shape_data(int p_shape){
		for (int j = 1; j < 4; j++) {
			for (int i = 0; i < 8; i++) {
				set_rot_block_shape (p_shape, j, i, j * 90);
			}
		}
	}

	/// <summary>
	/// Slot p_index of rotation rot_num takes the base corner convert_rot_block_index picks,
	/// rotated by p_deg, so each slot stays on the same cell corner. For shape 7 at rotation 1,
	/// slot 1 takes base corner 5 at (1,0,1), which turns to (1,0,0), slot 1's base position.
	/// </summary>
	private static void set_rot_block_shape(int p_shape, int rot_num,int p_index,float p_deg){
		block_shape_verts [to_shape_vert_index (p_shape, rot_num, p_index)] = rotate_block_shape (
		block_shape_verts [to_shape_vert_index (p_shape, 0, convert_rot_block_index (rot_num, p_index))], p_deg);
	}

	/// <summary>
	/// This is the permutation table for each quarter turn; an unknown rot_num or index falls back
	/// to base corner 0.
	/// </summary>
	private static int convert_rot_block_index(int rot_num,int p_index){
		if(rot_num == 1){
			if(p_index == 0){
				return 1;
			}else if(p_index == 1){
				return 5;
			}else if(p_index == 2){
				return 6;
			}else if(p_index == 3){
				return 2;
			}else if(p_index == 4){
				return 0;
			}else if(p_index == 5){
				return 4;
			}else if(p_index == 6){
				return 7;
			}else if(p_index == 7){
				return 3;
			}
		}else if(rot_num == 2){
			if(p_index == 0){
				return 5;
			}else if(p_index == 1){
				return 4;
			}else if(p_index == 2){
				return 7;
			}else if(p_index == 3){
				return 6;
			}else if(p_index == 4){
				return 1;
			}else if(p_index == 5){
				return 0;
			}else if(p_index == 6){
				return 3;
			}else if(p_index == 7){
				return 2;
			}
		}else if(rot_num == 3){
			if(p_index == 0){
				return 4;
			}else if(p_index == 1){
				return 0;
			}else if(p_index == 2){
				return 3;
			}else if(p_index == 3){
				return 7;
			}else if(p_index == 4){
				return 5;
			}else if(p_index == 5){
				return 1;
			}else if(p_index == 6){
				return 2;
			}else if(p_index == 7){
				return 6;
			}
		}
		return 0;
	}

	/// <summary>
	/// Rotates about the vertical axis through the cell centre by shifting to the origin, applying
	/// Quaternion.Euler around Y, and shifting back. At 90 degrees, (1,0,0) goes to (0,0,0).
	/// Results are floats and can carry small rounding errors.
	/// </summary>
	private static Vector3 rotate_block_shape(Vector3 p_vec, float p_deg){
		Vector3 vec = p_vec - (new Vector3 (0.5f, 0.5f, 0.5f));
		vec = Quaternion.Euler (0f, p_deg, 0f) * vec;
		vec = vec + (new Vector3 (0.5f, 0.5f, 0.5f));
		return vec;
	}

	/// <summary>
	/// Each shape takes 32 entries and each rotation 8: shape 3, rotation 2, corner 5 gives 2*32 +
	/// 16 + 5 = 85. Shape 0 yields negative indexes.
	/// </summary>
	public static int to_shape_vert_index(int p_shape,int p_rot_num,int p_index){
		return (p_shape - 1) *  32 + p_rot_num * 8 + p_index;
	}

	public static void cash_block_draw_info(){
		BlockSurfaceData.cash_block_draw_info ();
	}

	/// <summary>
	/// Builds a row-major index into block_draw with 11 entries per row: patterns 3 and 5 give 38.
	/// A p_shape_b of 11 or more would reach into the next row.
	/// </summary>
	public static int to_block_draw_index(int p_shape_a,int p_shape_b){
		return p_shape_a * STATIONAL_LAVA + p_shape_b;
	}

	public static void cash_block_shape_ptn_info(){
		BlockSurfaceData.cash_surface_ptn_info ();
	}

	/// <summary>
	/// Each shape takes six face entries: shape 4, face 2 gives 26.
	/// </summary>
	public static int to_block_shape_ptn_index(int p_shape_a, int p_draw_index){
		return p_shape_a * 6 + p_draw_index;
	}

	/// <summary>
	/// These scratch values are overwritten by every is_draw_surface call and reflect only the most
	/// recent one.
	/// </summary>
	public static int s_a_index,s_a_ptn,s_b_index,s_b_ptn,s_b_shape;

	/// <summary>
	/// Decides whether face p_draw_index of cell a is drawn against neighbour cell b; both are full
	/// cell values. The face always draws when the neighbour is NONE, AIR, WATER or a real object.
	/// Otherwise each side's face is turned by its own rotation, looked up as a pattern for its
	/// shape, and block_draw decides for the pair.
	/// </summary>
	public static bool is_draw_surface(int p_draw_index,int p_block_a,int p_block_b){
		if(p_block_b == NONE || p_block_b == AIR || p_block_b == WATER || (p_block_b != NONE && is_real_obj2(p_block_b % 10000))){
			return true;
		}

		// For example, face 0 of cell 10044 (block 44, rotation 1) maps to face 2. For a neighbour
		// at rotation 2, the opposite face 1 maps to face 0.
		s_a_index = get_rot_draw_index (p_draw_index, p_block_a / 10000);
		s_a_ptn = block_shape_ptn [to_block_shape_ptn_index (block_shape [p_block_a % 10000], s_a_index)];

		s_b_index = get_rot_draw_index (get_counter_draw_index(p_draw_index), p_block_b / 10000);
		s_b_shape = block_shape [p_block_b % 10000];
		s_b_ptn = block_shape_ptn [to_block_shape_ptn_index (s_b_shape, s_b_index)];
			
		return block_draw [to_block_draw_index (s_a_ptn, s_b_ptn)];
	}

	/// <summary>
	/// Faces 4 and 5 are unaffected and rotation 0 is the identity. Each of rotations 1, 2 and 3
	/// swaps faces 0–3 in pairs: rotation 1 gives 0↔2 and 1↔3, rotation 2 gives 0↔1 and 2↔3,
	/// rotation 3 gives 0↔3 and 1↔2. Unknown input returns 0.
	/// </summary>
	public static int get_rot_draw_index(int p_draw_index,int p_rot_num){
		if(p_draw_index == 4 || p_draw_index == 5){
			return p_draw_index;
		}
		if(p_draw_index == 0){
			if(p_rot_num == 0){
				return p_draw_index;
			}else if(p_rot_num == 1){
				return 2;
			}else if(p_rot_num == 2){
				return 1;
			}else if(p_rot_num == 3){
				return 3;
			}
		}else if(p_draw_index == 1){
			if(p_rot_num == 0){
				return p_draw_index;
			}else if(p_rot_num == 1){
				return 3;
			}else if(p_rot_num == 2){
				return 0;
			}else if(p_rot_num == 3){
				return 2;
			}
		}else if(p_draw_index == 2){
			if(p_rot_num == 0){
				return p_draw_index;
			}else if(p_rot_num == 1){
				return 0;
			}else if(p_rot_num == 2){
				return 3;
			}else if(p_rot_num == 3){
				return 1;
			}
		}else if(p_draw_index == 3){
			if(p_rot_num == 0){
				return p_draw_index;
			}else if(p_rot_num == 1){
				return 1;
			}else if(p_rot_num == 2){
				return 2;
			}else  if(p_rot_num == 3){
				return 0;
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns the face on the opposite side, pairing 0↔1, 2↔3 and 4↔5; anything else gives 0.
	/// </summary>
	public static int get_counter_draw_index(int p_draw_index){
		if(p_draw_index == 0){
			return 1;
		}else if(p_draw_index == 1){
			return 0;
		}else if(p_draw_index == 2){
			return 3;
		}else if(p_draw_index == 3){
			return 2;
		}else if(p_draw_index == 4){
			return 5;
		}else if(p_draw_index == 5){
			return 4;
		}
		return 0;
	}

	/// <summary>
	/// Takes a plain id with a loaded definition, because undefined ids have null uvs; the icon
	/// index is the block's face-2 tile number.
	/// </summary>
	public static Sprite get_block_sprite(int p_type){
		return flexi_material_manager.icon_sprites [block_uvs [p_type] [2]];
	}

	//level editor mode
	public static int edit_mode_floor_block = STONE;

	/// <summary>
	/// Each slot list is a plain array of the id constants above, kept in the written order with
	/// any repeats, since nothing here sorts or deduplicates it.
	/// </summary>
	public static int[] SLOTS_DEFAULT_FIRST = {WOODEN_PLANK},
	SLOTS_DEFAULT = {COBBLE_STONE,BRICK},
	SLOTS_EDIT_MODE = {
		DEAGLE,SHOTGUN,MP5, KNIFE,STONE,PLAYER_SPAWN,ENEMY_SPAWN,
		DIRT,BRICK,COBBLE_STONE,WOODEN_PLANK,COBBLESTONE_STAIRS,GLASS,BEDROCK,TNT_GENE,

		GREEN_COVER,GRASS,GRENADE,INVISIBLE_WALL,SAND,GRAVEL,SNOW,SNOW_BLOCK,WOOL,CACTUS,SANDSTONE,LEAVES,WOOD,
		DOUBLE_STONE_SLAB ,SAND_BAG ,b1C_BLOCK,b1A_BLOCK,b1B_BLOCK,SAND_STAIRS,b1C_BLOCK,b1D_BLOCK,b1E_BLOCK,STONE_POLE,WOODEN_PLANK_POLE,b21_BLOCK,b22_BLOCK,DOUBLE_STONE_SLAB,LADDER,IRON_FENCE,SAND_BAG,ORANGE_STONE,HOUSE_ROOF,BEIGE_WALL,DUST_BRICK,MILD_STONE,PURPLE_BLOCK,COBBLE_HF,
		DARK_GLASS,ORANGE_STONE,SF_PANEL};

	public static int[] SLOTS_MULTIPLAYER_ON = {COMMON_SPAWN};

	public static int[] SLOTS_ADMIN_EDIT  ={SATELLITE};

	/// <summary>
	/// This admin list mixes placeable blocks with tool and call ids such as SCAN_TOOL, CLEAR_TOOL,
	/// HELI_CALL and CAR_CALL.
	/// </summary>
	public static int[] SLOTS_ADMIN ={TITAN_CALL, SENTRY_GUN,LADDER,
		SCAN_TOOL, STONE_STAIRS,WHITE_STAIRS,SAND_STAIRS, PLAN_OBJ,VCL_MG,VCL_ROCKET,HELI_CALL,CAR_CALL,NPC_1,
		WHITE_HF_TRI,WHITE_UP_HF_TRI,STONE_HF_TRI,STONE_UP_HF_TRI,COBBLE_HF_TRI,COBBLE_UP_HF_TRI,CLEAR_TOOL, CONTROL_POINT,
	};
}
