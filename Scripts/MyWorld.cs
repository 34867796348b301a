/*
 * Holds a static voxel world as a square grid of FLDMAX by FLDMAX fields. Each field keeps a flat
 * short array of block ids, CHUNKMAX*CHUNKSZ wide on x and z and CHUNKVMAX*CHUNKSZ tall, plus an
 * array of Chunk render units. The two loaders read a header or level file, or else generate
 * terrain, then set the static dimensions and call insert_flds, so the dimensions must be set
 * before insert_flds and insert_flds must run before any block access. Block reads and writes find
 * the owning field with getField and index it with toIndex. chunk_damage turns a hit point into a
 * break or a place, then flags the edited chunk and its neighbours for rebuild.
 */
using System.IO;
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MyWorld
{
	/// <summary>
	/// Number of fields per side; flds is FLDMAX x FLDMAX. The loaders overwrite all four dimension
	/// values before they call insert_flds.
	/// </summary>
	public static int FLDMAX = 1;
	/// <summary>
	/// Chunks per side of one field on x and z. With the defaults a field is 5*16 = 80 blocks wide.
	/// </summary>
	public static int CHUNKMAX = 5;
	/// <summary>
	/// Edge length of a chunk in blocks, shared by all three axes.
	/// </summary>
	public static int CHUNKSZ = 16;
	/// <summary>
	/// Vertical chunk count. With the defaults a field is 2*16 = 32 blocks tall, so valid y runs
	/// from 0 to 31.
	/// </summary>
	public static int CHUNKVMAX = 2;

	/// <summary>
	/// Indexed [field x, field z]; stays null until insert_flds builds it.
	/// </summary>
	public static MyField[,] flds;
	/// <summary>
	/// Map folder under the data manager's root. It is set by the loaders, or by
	/// save_file_to_storage when the path is empty.
	/// </summary>
	public static string map_folder_name;

	/// <summary>
	/// Set back to true by init_static_vals; nothing in this class reads it.
	/// </summary>
	public static bool is_first_load = true;

	/// <summary>
	/// Every member is static, so an instance carries no state.
	/// </summary>
	public MyWorld ()
	{
		
	}

	/// <summary>
	/// Resets the flags that must start fresh before a new world is loaded.
	/// </summary>
	public static void init_static_vals(){
		is_first_load = true;
		FlexiPlanUtil.undo_exists = false;
	}

	/// <summary>
	/// Rejects raw positions outside the world first, then uses the same floor-plus-one cell
	/// mapping as getCurrentBlockPos. Example: (3.2, 0.5, 7.9) reads getBlock(4, 1, 8). The -1
	/// result means outside or unloaded, which is distinct from 0, the empty value.
	/// </summary>
	public static short getCurrentBlock(Vector3 _pos)
	{
		if (_pos.x < 0 || _pos.y < 0 || _pos.z < 0 || _pos.x > CHUNKMAX * CHUNKSZ * FLDMAX-1 || _pos.y > CHUNKVMAX * CHUNKSZ-1 || _pos.z > CHUNKMAX * CHUNKSZ * FLDMAX-1) {
			return -1; 
		}
		return getBlock(Mathf.FloorToInt(_pos.x)+1, Mathf.FloorToInt(_pos.y)+1, Mathf.FloorToInt(_pos.z)+1);
	}

	/// <summary>
	/// Maps a world position to its block cell by flooring each axis and adding 1. chunk_damage
	/// uses this to compare the player's feet, body and head cells with the target cell.
	/// </summary>
	public static Vector3 getCurrentBlockPos(Vector3 _pos)
	{
		return new Vector3(Mathf.FloorToInt(_pos.x)+1, Mathf.FloorToInt(_pos.y)+1, Mathf.FloorToInt(_pos.z)+1);
	}

	/// <summary>
	/// Adds half a block on each axis to give the centre of a cell.
	/// </summary>
	public static Vector3 getBlockRealPos(Vector3 p_pos)
	{
		return new Vector3(p_pos.x + 0.5f, p_pos.y + 0.5f, p_pos.z + 0.5f);
	}

	// Return Field Top OR Block Top
	public static Vector3 getFloorPos(int _x, int _z)
	{
		// Scans from y = CHUNKVMAX*CHUNKSZ down to 1 and returns the first qualifying block. The
		// first probe is one row above the top valid row, so getBlock returns -1 there and it is
		// skipped. Column 0 itself is never tested.
		int _block;
		// v_region
		for (int y = 0; y < CHUNKVMAX * CHUNKSZ; y++) {
			_block = getBlock(_x, CHUNKVMAX * CHUNKSZ - y, _z);
			// Requiring a value above 0 also drops -1 results from out-of-range or unloaded
			// fields. Objects and block 8 are passed over, so the returned height is the top
			// solid, non-object block.
			if (_block > 0 && _block != 0 && !flexi_block_util.is_object(_block) && _block != 8) {
				return new Vector3(_x, CHUNKVMAX * CHUNKSZ - y, _z);
			} 
		}
		// Returned when the column has no qualifying block or is not loaded.
		return new Vector3(_x, 0, _z);
	}

	/// <summary>
	/// Divides by CHUNKSZ, clamps to the valid chunk range, then floors, so positions outside the
	/// world map to an edge chunk and never fail. Example with the defaults: (37, 40, -5) gives (2,
	/// 1, 0), because 40/16 = 2.5 clamps to CHUNKVMAX-1 = 1 and -0.3125 clamps to 0.
	/// </summary>
	public static Vector3 get_chunk_pos(Vector3 _pos)
	{
		return new Vector3(Mathf.FloorToInt(Mathf.Clamp((_pos.x / CHUNKSZ), 0, CHUNKMAX * FLDMAX-1)), 	Mathf.FloorToInt(Mathf.Clamp((_pos.y / CHUNKSZ),0,CHUNKVMAX-1)),
                    				Mathf.FloorToInt(Mathf.Clamp((_pos.z / CHUNKSZ), 0, CHUNKMAX * FLDMAX - 1)));
	}

	// Field Methods
	public static MyField getField(int x, int y, int z){
		// Only x and z are checked; y is ignored here and is checked by getBlock and setBlock.
		if (x < 0 || z < 0 || x > CHUNKMAX * CHUNKSZ * FLDMAX-1 || z > CHUNKMAX * CHUNKSZ * FLDMAX-1) {
			return null;
		}
		// The integer divisions x/CHUNKMAX/CHUNKSZ equal x/(CHUNKMAX*CHUNKSZ). Example with FLDMAX
		// 3 and a field width of 80: x=130, z=20 selects flds[1,0].
		return flds [Mathf.FloorToInt (x / CHUNKMAX / CHUNKSZ),Mathf.FloorToInt (z / CHUNKMAX / CHUNKSZ)];
	}

	/// <summary>
	/// Casting truncates toward zero, so -0.5 becomes 0 and passes the bounds check.
	/// </summary>
	public static MyField getFieldWithPos(Vector3 p_pos){
		return getField ((int)p_pos.x, (int)p_pos.y, (int)p_pos.z);
	}

	/// <summary>
	/// Works in chunk coordinates and, unlike getField, also bounds-checks y. Example with CHUNKMAX
	/// 5: chx=7 belongs to field 1.
	/// </summary>
	public static MyField getFieldWithChunkPos(int chx, int chy, int chz){
		if (chx < 0 || chy < 0 || chz < 0 || chx >= CHUNKMAX * FLDMAX || chy >= CHUNKVMAX || chz >= CHUNKMAX * FLDMAX) {
			return null;
		}

		return flds [Mathf.FloorToInt (chx / CHUNKMAX),Mathf.FloorToInt (chz / CHUNKMAX)];
	}

	// Chunk Methods
	public static Chunk getChunkWithPos(Vector3 _pos)
	{
		// Clamps in the same way as get_chunk_pos, so the lookup fails only when the field grid
		// itself is missing.
		return getChunk(
			Mathf.FloorToInt(Mathf.Clamp((_pos.x / CHUNKSZ), 0, CHUNKMAX * FLDMAX-1)), 
			Mathf.FloorToInt(Mathf.Clamp((_pos.y / CHUNKSZ),0,CHUNKVMAX-1)),
			Mathf.FloorToInt(Mathf.Clamp((_pos.z / CHUNKSZ), 0, CHUNKMAX * FLDMAX - 1))
		);
	}

	/// <summary>
	/// Truncates float chunk coordinates, as produced by get_chunk_pos, to ints.
	/// </summary>
	public static Chunk getChunk(float chx, float chy, float chz){
		return getChunk ((int)chx, (int)chy, (int)chz);
	}

	/// <summary>
	/// Converts world chunk coordinates to field-local ones by subtracting the field origin.
	/// Example: chx=7 in field x 1 with CHUNKMAX 5 is local chunk 2. insert_flds only allocates the
	/// array, so entries stay null until filled.
	/// </summary>
	public static Chunk getChunk(int chx, int chy, int chz){
		MyField fld = getFieldWithChunkPos (chx, chy, chz);
		if (fld == null) {
			return null;
		}
		return fld.chunks[toChunkIndex (chx - CHUNKMAX * fld.x, chy, chz - CHUNKMAX * fld.z)];
	}

	// Block Methods
	public static short getBlock(float x, float y, float z)
	{
		// Truncates toward zero before the int lookup.
		return getBlock ((int)x, (int)y, (int)z);
	}

	/// <summary>
	/// Returns -1 in three cases: the column is outside the world, y is outside the field height,
	/// or the field is not loaded. Otherwise it returns the stored id.
	/// </summary>
	public static short getBlock(int x, int y, int z)
	{
		MyField fld = getField (x, y, z);
		if (fld == null) {
			return -1;
		}
		if (y < 0 || y > CHUNKVMAX*CHUNKSZ-1) {
			return -1;
		}
		if (!fld.loaded) {
			return -1;
		}
		// Converts world x and z to field-local values by subtracting the field's block origin.
		// Example: x=130 in field 1 of width 80 is local x 50.
		return fld.blocks[toIndex(x - fld.x*CHUNKMAX*CHUNKSZ, y, z - fld.z*CHUNKMAX*CHUNKSZ, CHUNKMAX*CHUNKSZ)];
	}

	public static short setBlock(float x, float y, float z, int t)
	{
		// Truncates toward zero before the int write.
		return setBlock ((int)x, (int)y, (int)z, t);
	}

	/// <summary>
	/// Returns the previous value, or -1 when the column is outside the world, the field has no
	/// block array, or y is out of range. It writes even when the field is not marked loaded, as
	/// long as blocks is allocated.
	/// </summary>
	public static short setBlock(int x, int y, int z, int t)
	{
		MyField fld = getField (x, y, z);
		if (fld == null || fld.blocks == null) {
			return -1;
		}
		if (y < 0 || y > CHUNKVMAX*CHUNKSZ-1) {
			return -1;
		}
		// Marks the field so that save_all_fields will persist this change.
		fld.need_save = true;
		// The previous value is read through getBlock, so it is -1 when the field is allocated but
		// not flagged loaded.
		short tmp = getBlock (x, y, z);
		fld.blocks [toIndex(x - fld.x*CHUNKMAX*CHUNKSZ, y, z - fld.z*CHUNKMAX*CHUNKSZ, fld.hSize)] = (short)t;
		return tmp;
	}

	/// <summary>
	/// Layout is x fastest, then z, then a y layer of CHUNKMAX*CHUNKMAX. Example with CHUNKMAX 5:
	/// (2, 1, 3) gives 25 + 15 + 2 = 42. This matches the CHUNKMAX*CHUNKVMAX*CHUNKMAX array built
	/// in insert_flds.
	/// </summary>
	public static int toChunkIndex(int x, int y, int z)
	{
		int index = y * CHUNKMAX * CHUNKMAX + z * CHUNKMAX + x;
		return index;
	}

	/// <summary>
	/// Layout is x fastest, then z rows of hs, then y layers of hs*hs. Example with hs 80: (10, 5,
	/// 3) gives 10 + 240 + 32000 = 32250.
	/// </summary>
	public static int toIndex(int x, int y, int z, int hs)
	{
		return x + z * hs + y * hs * hs;
	}

		
	/// <summary>
	/// Scratch values that copy_to_fld and getBothBox overwrite on every loop pass; after a call
	/// they hold only the last cell's values.
	/// </summary>
	public static int t_index;
	public static int chk_index;
	public static short t;
	public static byte l;

	/// <summary>
	/// Writes a chunk-local buffer back into the field that owns chk, covering field-local
	/// coordinates x0 to x1+1 inclusive on each axis. This is the counterpart of getBothBox. The
	/// whole call is dropped if any bound falls outside 0 to the field size.
	/// </summary>
	public static void copy_to_fld (short[] p_blocks, Chunk chk, int x0, int y0, int z0, int x1, int y1, int z1)
	{
		if (x0 < 0 || y0 < 0 || z0 < 0 || x0 > CHUNKMAX * CHUNKSZ || y0 > CHUNKVMAX * CHUNKSZ || z0 > CHUNKMAX * CHUNKSZ
			|| x1 < 0 || y1 < 0 || z1 < 0 || x1 > CHUNKMAX * CHUNKSZ || y1 > CHUNKVMAX * CHUNKSZ || z1 > CHUNKMAX * CHUNKSZ) {
			return;
		}
		// The bound y1 + 2 makes the box one cell larger than x1..y1..z1. Example: x0=0 and x1=15
		// copy 17 columns.
		for (int y = y0; y < y1 + 2; y++) {
			for (int z = z0; z < z1 + 2; z++) {
				for (int x = x0; x < x1 + 2; x++) {
					// Cells beyond the field's last index are skipped one by one, so a box that
					// touches the upper edge is clipped rather than written outside the array.
					if (x - x0 < 0 || y - y0 < 0 || z - z0 < 0 || x > CHUNKMAX * CHUNKSZ - 1 || y > CHUNKVMAX * CHUNKSZ - 1 || z > CHUNKMAX * CHUNKSZ - 1) {
						continue;
					}
					// The destination is always the field named by chk.f_x and chk.f_z, and the
					// coordinates are local to it.
					t_index = toIndex (x, y, z, flds [chk.f_x, chk.f_z].hSize);
					chk_index = chk.toBlockIndex (x - x0, y - y0, z - z0);
					t = p_blocks [chk_index];
					flds [chk.f_x, chk.f_z].blocks [t_index] = t;
				}
			}
		}
	}

	// Just Test
	public static Vector3 get_field_center_pos(){
		// Centre of a single field's block volume; with the defaults this is (40, 16, 40).
		return new Vector3 (CHUNKMAX * CHUNKSZ / 2f,
			CHUNKVMAX*CHUNKSZ/2f,
			CHUNKMAX * CHUNKSZ / 2f);
	}

	// Field Center Pos Direction
	public static float get_center_direction_yaw(Vector3 p_pos){
		// Yaw in degrees of the direction from the field centre toward p_pos, taken from the look
		// rotation's y euler angle.
		Vector3 diff_vec = (p_pos - get_field_center_pos ());
		Vector3 op = Quaternion.LookRotation (diff_vec).eulerAngles;
		return op.y;
	}

	// load .fhd file method
	public static void load_fhd_file(){
		// Tries the header in the map folder first. On failure it falls back to the edit base map
		// path. If both fail it generates a world from terrain parameters and saves it.
		string header_file_name = FlexiDataManager.get_file_name (map_folder_name + "/header.fhd");
		FlexiMapHeader header = FlexiNbt.load_map_header (header_file_name);

		Debug.Log (FmStatManager.current_fm_file_path);
		// world_type 2 is what lets generateField place pixel-texture roads.
		FmStatSharp.world_type = 2;
		RenderSettings.fog = true;
		if (header != null) {
			Debug.Log ("tmp_file exists");
		} else {
			Debug.Log (FmStatSharp.edit_base_map_path);
			header = FlexiNbt.load_map_header (FlexiDataManager.get_file_name (FmStatSharp.edit_base_map_path, true));
			// Cleared after one use so that later loads do not read the same base map again.
			FmStatSharp.edit_base_map_path = string.Empty;
		}

		if (header != null) {			
			map_folder_name = header.folder_name;
			// The dimensions must be assigned before insert_flds, which sizes every field and
			// chunk array from them.
			FLDMAX = header.fld_max;
			CHUNKSZ = header.chunk_size;
			CHUNKMAX = header.chunk_h_max;
			CHUNKVMAX = header.chunk_v_max;

			insert_flds ();
			FlexiGameController.player_spawn_objs = GameObject.FindGameObjectsWithTag ("player_spawn");
			// Example with CHUNKMAX 5, CHUNKSZ 16 and FLDMAX 3: x = z = 40 + 1 * 80 = 120 (the middle field's middle), and y
			// = 40.
			FlexiGameController.SP.init_start_pos = new Vector3 (CHUNKMAX*CHUNKSZ/2 + (FLDMAX/2)*CHUNKMAX*CHUNKSZ,
					CHUNKMAX*CHUNKSZ/2,
					CHUNKMAX*CHUNKSZ/2 + (FLDMAX/2)*CHUNKMAX*CHUNKSZ);
			// Moves the player to the start position as soon as the grid exists.
			vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos;
		} else {
			// Falls back to the parameters attached to the controller's object when none were
			// chosen.
			if (GenerateTerrainParams.current_params == null) {
				GenerateTerrainParams.current_params = FlexiGameController.SP.gameObject.GetComponent<GenerateTerrainParams> ().terrain_params;
			}
			// CHUNKSZ is not reassigned on this path, so it keeps its current value.
			CHUNKMAX = GenerateTerrainParams.current_params.chunk_h_size;
			CHUNKVMAX = GenerateTerrainParams.current_params.chunk_v_size;
			FLDMAX = GenerateTerrainParams.current_params.fld_size;

			insert_flds ();
			// The horizontal size passed in is the whole world width. The vertical size is also
			// multiplied by FLDMAX; with 5, 2 and 3 that gives 240 and 96. setBlock rejects the
			// rows above the 32-block field height, so those rows change nothing.
			generateField (
				(short)(CHUNKMAX * CHUNKSZ * FLDMAX), 
				(short)(CHUNKVMAX * CHUNKSZ * FLDMAX), 				
				true, true, GenerateTerrainParams.current_params
			);
			
			FlexiGameController.player_spawn_objs = GameObject.FindGameObjectsWithTag ("player_spawn");
			FlexiGameController.SP.init_start_pos = new Vector3 (CHUNKMAX*CHUNKSZ/2 + (FLDMAX/2)*CHUNKMAX*CHUNKSZ,
					CHUNKMAX*CHUNKSZ/2,
					CHUNKMAX*CHUNKSZ/2 + (FLDMAX/2)*CHUNKMAX*CHUNKSZ);
			vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos;

			// Writes the new header and fields so that the next load takes the header path.
			save_file_to_storage ();
		}

	}

	// load .fm file method
	public static void load_fm_file()
	{
		// Load from local .fm file
		FlexiMineLevel header;
		// Edit and custom maps read the "doc" variant of the path; all other modes read the
		// "stream" variant.
		if(FmStatSharp.is_edit_mode || FmStatSharp.is_custom_map){
			header = FlexiNbt.load_map2 (FlexiDataManager.get_file_name (FmStatManager.current_fm_file_path, "doc"));
		}else{
			header = FlexiNbt.load_map2 (FlexiDataManager.get_file_name (FmStatManager.current_fm_file_path, "stream"));
		}

		Debug.Log (FmStatManager.current_fm_file_path);
		// world_type 1 is the value generateField checks before it places enemy spawn points.
		FmStatSharp.world_type = 1;
		RenderSettings.fog = false;
		if (header != null) {
			Debug.Log ("tmp_file exists");
		} else {
			Debug.Log (FmStatSharp.edit_base_map_path);
			header = FlexiNbt.load_map2 (FlexiDataManager.get_file_name (FmStatSharp.edit_base_map_path, true));
			FmStatSharp.edit_base_map_path = string.Empty;
		}
		if (header != null) {			
			// Example: "level.fm" gives the folder "level"; Replace removes every ".fm"
			// occurrence.
			map_folder_name = FmStatManager.current_fm_file_path.Replace (".fm", string.Empty);
			// A level file always forms one field with a chunk size of 16. Example: hsize 128 and
			// vsize 64 give CHUNKMAX 8 and CHUNKVMAX 4. Integer division drops any remainder.
			FLDMAX = 1;
			CHUNKSZ = 16;
			CHUNKMAX = (int)(header.hsize / CHUNKSZ);
			CHUNKVMAX = (int)(header.vsize / CHUNKSZ);

			insert_flds ();
			// The freshly allocated array is replaced by the level's own array. The loaded and
			// need_update flags then let getBlock read it and the chunks rebuild.
			flds [0, 0].allocate_blocks ();
			flds [0, 0].blocks = header.blocks;
			flds [0, 0].loaded = true;
			flds [0, 0].need_update = true;

			// Chunks are created only after the blocks are in place.
			flds [0, 0].insert_chunks ();
			FlexiObjectSpawn.SP.put_real_objs ();
			FlexiGameController.player_spawn_objs = GameObject.FindGameObjectsWithTag ("player_spawn");

			// なぜか高くて海に墜ちるのでちょっとした工夫
			if (FmStatSharp.is_edit_mode) {
				// Edit mode uses the spawn stored in the level; play mode asks the controller for
				// a spawn position.
				FlexiGameController.SP.init_start_pos = new Vector3 (header.p_spawn_x, header.p_spawn_y, header.p_spawn_z);
			} else {
				FlexiGameController.SP.init_start_pos = FlexiGameController.SP.get_player_spawn_pos();
			}
			vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos;
		} else {
			Debug.Log ("Generate field start fm !!!!!!!!!!!");

			// A placeholder folder is used until save_file_to_storage names the map.
			map_folder_name = "___temp";
			if (GenerateTerrainParams.current_params == null) {
				GenerateTerrainParams.current_params = FlexiGameController.SP.gameObject.GetComponent<GenerateTerrainParams> ().terrain_params;
			}
			// A new editable map takes its size from FmStatManager and is always one field.
			CHUNKMAX = FmStatManager.map_edit_chunk_wsize;
			CHUNKVMAX = FmStatManager.map_edit_chunk_vsize;
			FLDMAX = 1;
			insert_flds ();

			// Terrain generation is off here, so generateField only clears the volume, lays the
			// bottom rows and, in edit mode, adds enemy spawn points.
			generateField (
				(short)(CHUNKMAX * CHUNKSZ), 
				(short)(CHUNKVMAX * CHUNKSZ), 
				true, false, GenerateTerrainParams.current_params
			);

			FlexiObjectSpawn.SP.put_real_objs ();

			FlexiGameController.player_spawn_objs = GameObject.FindGameObjectsWithTag ("player_spawn");
			// CHUNKMAX*CHUNKSZ/2 is used for y as well, so the player starts half a field width
			// up.
			FlexiGameController.SP.init_start_pos = new Vector3 (CHUNKMAX*CHUNKSZ/2,CHUNKMAX*CHUNKSZ/2, CHUNKMAX*CHUNKSZ/2);
			vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos;

			// Saving right away gives the map a file on disk.
			save_file_to_storage ();
		}

	}





	/// <summary>
	/// World Only Methods　
	/// </summary>
	/// 
	public static void fill(float x0, float y0, float z0, float x1, float y1, float z1, int t){ // not include x1 y1 z1
		// Truncates the corners toward zero, then fills the same half-open box as the int version.
		fill ((int)x0, (int)y0, (int)z0, (int)x1, (int)y1, (int)z1, t);
	}

	/// <summary>
	/// Corners may come in any order because min and max are taken per axis. The box is half-open.
	/// Example: fill(0,0,0, 2,1,3) sets 2*1*3 = 6 cells. Equal values on any axis set nothing. Each
	/// cell goes through setBlock, so cells out of range are skipped silently and touched fields
	/// are marked for saving.
	/// </summary>
	public static void fill(int x0, int y0, int z0, int x1, int y1, int z1, int t){ // not include x1 y1 z1
		int sx = Mathf.Min(x0,x1);
		int sx2 = Mathf.Max(x0,x1);
		int sy = Mathf.Min(y0,y1);
		int sy2 = Mathf.Max(y0,y1);
		int sz = Mathf.Min(z0,z1);
		int sz2 = Mathf.Max(z0,z1);
		for (int x = sx; x < sx2; x++) {
			for (int y = sy; y < sy2; y++) {
				for (int z = sz; z < sz2; z++) {
					setBlock (x, y, z, t);
				}
			}
		}
	}

	public static void fill2(float x0, float y0, float z0, float x1, float y1, float z1, int t){ // include x2 y2 z2
		// Truncates toward zero, then fills inclusively.
		fill2 ((int)x0, (int)y0, (int)z0, (int)x1, (int)y1, (int)z1, t);
	}

	/// <summary>
	/// Same as fill, except that the far corner is included. Example: fill2(5,0,5, 3,0,3) sets x
	/// 3..5 and z 3..5 at y 0, which is 9 cells.
	/// </summary>
	public static void fill2(int x0, int y0, int z0, int x1, int y1, int z1, int t){ // include x2 y2 z2
		int sx = Mathf.Min(x0,x1);
		int sx2 = Mathf.Max(x0,x1) + 1;
		int sy = Mathf.Min(y0,y1);
		int sy2 = Mathf.Max(y0,y1) + 1;
		int sz = Mathf.Min(z0,z1);
		int sz2 = Mathf.Max(z0,z1) + 1;
		for (int x = sx; x < sx2; x++) {
			for (int y = sy; y < sy2; y++) {
				for (int z = sz; z < sz2; z++) {
					setBlock (x, y, z, t);
				}
			}
		}
	}

	// Generate Field 
	public static void generateField(short hsize, short vsize, bool p_is_generate, bool p_is_gene_terrain, TerrainParams p_params)
	{
		// Gives plan placement a fresh list for this run; it is released again at the end.
		FlexiPlanUtil.plan_area_objs = new ArrayList ();

		if (p_is_generate) {
			// Noise is seeded only when generating, so the same seed gives the same terrain.
			FlexiPerlinTerrain.init_perlins (p_params.perlin_seed);
		}

		// Width of one field in blocks; field (i, j) covers x from ch_offset*i up to but not
		// including ch_offset*(i+1).
		int ch_offset = CHUNKSZ * CHUNKMAX;

		// The folders must exist before save_field writes into them.
		create_map_dir (map_folder_name);

		for (int i = 0; i < FLDMAX; i++) {
			for (int j = 0; j < FLDMAX; j++) {

				// Every field gets a block array, even when nothing is generated.
				flds [i,j].allocate_blocks ();

				if (p_is_generate) {
					// Clears the field's whole volume to 0 before terrain is drawn.
					fill (ch_offset * i, 0, ch_offset * j, ch_offset + ch_offset * i, vsize, ch_offset + ch_offset * j, 0);
					if (p_is_gene_terrain) {
						generate_terrain (p_params, hsize, vsize, ch_offset, i, j);
					}
					// These run after the terrain, so rows 0 and 1 always become 7 and row 2
					// always becomes the edit-floor block, replacing whatever the terrain placed
					// there.
					fill (ch_offset * i, 0, ch_offset * j, ch_offset + ch_offset * i, 2, ch_offset + ch_offset * j, 7);
					fill (ch_offset * i, 2, ch_offset * j, ch_offset + ch_offset * i, 3, ch_offset + ch_offset * j, flexi_block_util.edit_mode_floor_block);
					// Each field is saved once its base terrain is done, before any objects are
					// placed.
					flds [i, j].save_field ();
				}
			}
		}

		// The object passes run in a fixed order: dungeon, then noise-driven plans, then pixel
		// roads, so later passes can overwrite earlier ones.
		if (p_is_generate) {
			// Make Dungeon
			if (p_params.is_pro_dungeon) {
				set_obj_by_pro_d ();
			}

			// Objs parts
			if (p_is_gene_terrain && p_params.is_put_plan_objs) {
				set_obj_by_perlin (p_params, hsize, vsize);
			}

			// Put Pixel Texture Road
			if (FmStatSharp.world_type == 2 && p_params.is_put_obj_by_pixel) {
				set_obj_by_pixel (p_params, hsize, vsize);
			}
		}

		// Enemy spawns are added only to blank edit maps in world type 1.
		if (FmStatSharp.is_edit_mode && !p_is_gene_terrain && FmStatSharp.world_type == 1) {
			set_enemy_spawn_points (hsize);
		}

		FlexiPlanUtil.plan_area_objs = null;

		// setBlock marks each field it touches, so all placements from the passes above are
		// written here.
		save_all_fields ();
	}

	private static void generate_terrain(TerrainParams p_params, int p_hsize, int p_vsize, int ch_offset, int fx, int fz){
		// generate under sea
		if(p_params.is_generate_sea){
			// Block 8 is filled from y 1 up to, but not including, ground_level before any land,
			// so terrain columns overwrite it where they rise above it.
			fill (ch_offset * fx, 1, ch_offset * fz, ch_offset + ch_offset * fx, p_params.ground_level, ch_offset + ch_offset * fz, 8);
		}
		for (int i = ch_offset * fx; i < ch_offset + ch_offset * fx; i++) {
			for (int j = ch_offset * fz; j < ch_offset + ch_offset * fz; j++) {

				if(p_params.is_generate_terrain){
					// get area type
					int tmp_area_type = FlexiPerlinTerrain.get_area_type (i, j);
		
					int tmp_h = FlexiPerlinTerrain.get_perlin_t (p_params, tmp_area_type, i, j);

					// Example with tmp_h 10: y 0..6 become 1, y 7..9 become the second surface,
					// and y 10 becomes the surface. Columns of height 1 or lower get only the
					// surface block.
					if(tmp_h > 1){
						fill (i, 0, j, i+1, tmp_h, j+1, FlexiPerlinTerrain.get_area_surface_2nd(p_params, tmp_area_type, tmp_h, i, j));
					}
					if(tmp_h > 4){
						fill (i, 0, j, i+1, tmp_h-3, j+1, 1);
					}

					// surface
					setBlock (i,tmp_h, j, FlexiPerlinTerrain.get_area_surface(p_params, tmp_area_type, tmp_h, i,j));

					// Generate Cave
					if (p_params.is_generate_cave) {
						float d;
						// Runs after the surface is set, so it can also carve the surface. Cells
						// holding 8 are kept, and the top row is never tested.
						for (int y = 0; y < CHUNKVMAX * CHUNKSZ-1; y++) {
							d = FlexiPerlinTerrain.perlins [3].FractalNoise3D (i, y, j, p_params.p_octave1, 20f, 1);
							short tmp_b = getBlock (i, y, j);
							if (d > 0.4f && tmp_b != 8) {
								setBlock (i, y, j, 0);
							}
						}
					}

					if (p_params.is_generate_kusa) {
						// About a 2% chance per column. Block 256 is placed one above the surface,
						// and only when that height exceeds ground_level.
						if (Random.Range (0f, 1f) > 0.98f) {
							if (tmp_h + 1 > p_params.ground_level) {
								setBlock (i, tmp_h + 1, j, 256);
							}
						}
					}
				}




			}
		}
	}

	// ピクセルテクスチャから道路を生成する
	private static void set_obj_by_pixel(TerrainParams p_params, int p_hsize, int p_vsize){
		// With num 1, each texel of a road texture sized to the world width maps to one block
		// column. Road texels go to put_smart_road; other object texels load their plan at height
		// 12, rotated according to the texel's alpha.
		MyField fld;
		int num = 1;
		FlexiDataPixel.cash_pixel_data ();
		FlexiDataPixel pixel_data;

		Texture2D tex = FlexiLSystem.get_lsystem_road_tex (p_hsize/(num), 7);
		Color p_col;

		for (int i = 0; i < p_hsize/(num); i++) {
			for (int j = 0; j < p_hsize/(num); j++) {
				// load next field
				fld = getField (i*num,11,j*num);
				// getField ignores its y argument; the 11 has no effect on which field is found.
				if (!fld.loaded) {
					fld.load_fld ();
				}
				// Loads the 3x3 neighbourhood of fields so that a plan spilling over a field edge
				// writes into loaded blocks.
				load_next_field (fld.x, fld.z);

				p_col = tex.GetPixel (i, j);

				// Texels that carry no object are skipped.
				if (!FlexiDataPixel.is_put_obj_pixel (p_col)) {
					continue;
				}
				pixel_data = FlexiDataPixel.get_data_by_color (p_col);
				if (pixel_data != null) {
					
					int put_height = 12;

					if (pixel_data.is_road ()) {
						put_smart_road (tex, i, j, p_col);
					} else {
						FlexiPlanUtil.LoadPlanFileBin (pixel_data.file_name,
							new Vector3 (i * num, put_height, j * num),
							true, false, FlexiDataPixel.get_rotation_type_from_alpha (p_col.a), false, false, true,
							5, new int[]{ 4 }, 0);
					}
				}
			}
		}
	}

	// Mine Field Debug Pattern
	private static void set_obj_by_pro_d(){
		// Each texel of the dungeon image covers a 4x4 block area. Example: texel (2, 3) covers x
		// 8..11 and z 12..15. If the image file is missing, the pass is skipped.
		int num = 4;
		MyField fld;
		Texture2D tex = new Texture2D (0, 0);
		string load_path = FlexiDataManager.get_file_name("_map_gene/_produngeon.png");
		if(!File.Exists(load_path)){
			return;
		}
		// LoadImage resizes the 0x0 texture to the image's dimensions.
		tex.LoadImage(flexi_file_util.LoadBytes(load_path));
		Color p_col;
		for (var i = 0; i < tex.width; i++) {
			for (var j = 0; j < tex.height; j++) {
				// load next field
				fld = getField (i*num,11,j*num);
				if (!fld.loaded) {
					fld.load_fld ();
				}
				load_next_field (fld.x, fld.z);

				p_col = tex.GetPixel (i, j);

				// Exact colour equality: red fills y 12..17 with block 1, and cyan fills only the
				// y 17 layer with block 7.
				if (p_col == Color.red) {
					fill (i*num, 12, j*num, (i+1)*num, 18, (j+1)*num, 1);
				} else if (p_col == Color.cyan) {
					fill (i*num, 17, j*num, (i+1)*num, 18, (j+1)*num, 7);
				}
			}
		}
	}

	// Plan Object Allocation
	private static void set_obj_by_perlin (TerrainParams p_params, int p_hsize, int p_vsize){
		// Walks every column top-down and, at each height, tests trees, rocks, cacti, civil
		// objects and towers independently, so several plans can land on the same cell.
		float rnd;
		MyField fld;
		bool is_set_already = false;
		int area_type;
		float rock_p, civi_p;

		for (int i = 0; i < p_hsize; i++) {
			for (int j = 0; j < p_hsize; j++) {
				// calc area type
				area_type = FlexiPerlinTerrain.get_area_type (i, j);
				// calc rock possibility
				rock_p = FlexiPerlinTerrain.get_rock_possibility (area_type, i, j);
				civi_p = FlexiPerlinTerrain.get_civil_possibility (area_type, i, j);

				// getCurrentBlock adds 1 to each axis, so a test written at (i, k, j) reads block
				// (i+1, k+1, j+1).
				for (int k = p_vsize-2; k >= 0; k--) {
					is_set_already = false;

					// Each height step makes sure the column's field and its neighbours are loaded
					// before any plan is written.
					fld = getField (i, k, j);
					if (!fld.loaded) {
						fld.load_fld ();
					}
					load_next_field (fld.x, fld.z);

					// 木
					if (p_params.is_generate_tree) {
						// A 0.3% chance on block 2 with empty space above, kept clear of the last
						// two columns and rows. Block (i+1, k, j) is set to 3 and the tree plan is
						// then loaded, offset by -2 on x and z.
						if (getCurrentBlock (new Vector3 (i, k, j)) == 2 && getCurrentBlock (new Vector3 (i, k + 1, j)) == 0) {
							rnd = Random.Range (0f, 1f);
							if (i < p_hsize - 2 && j < p_hsize - 2 && rnd > 0.997f) {
								setBlock (i + 1, k, j, 3);
								FlexiPlanUtil.LoadPlanFile ("new_tree.plan", new Vector3 (i - 2, k + 1, j - 2), false, false, 2);
								is_set_already = true;
							}
						}
					}
					// 岩
					if (p_params.is_generate_rock && area_type != 4) {
						// Passing the rock_p gate gives any non-empty block with air above an even
						// quarter split between four rock plans. Example: rnd 0.6 picks _rock3.
						// Floor of Random.Range(0, 3.9) gives a rotation from 0 to 3.
						if (getCurrentBlock (new Vector3 (i, k, j)) != 0 && getCurrentBlock (new Vector3 (i, k + 1, j)) == 0) {
							rnd = Random.Range (0f, 1f);
							if (rnd >= rock_p) {
								rnd = Random.Range (0f, 1f);
								if (rnd > 0.75f) {
									FlexiPlanUtil.LoadPlanFile ("_rock4.fpl", new Vector3 (i - 2, k + 1, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true);
									is_set_already = true;
								} else if (rnd > 0.5f) {
									FlexiPlanUtil.LoadPlanFile ("_rock3.fpl", new Vector3 (i - 2, k + 1, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true);
									is_set_already = true;
								} else if (rnd > 0.25f) {
									FlexiPlanUtil.LoadPlanFile ("_rock2.fpl", new Vector3 (i - 2, k + 1, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true);
									is_set_already = true;
								} else if (rnd > 0f) {
									// An rnd of exactly 0 places no rock.
									FlexiPlanUtil.LoadPlanFile ("_rock1.fpl", new Vector3 (i - 1, k + 1, j - 1), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true);
									is_set_already = true;
								}
							}
						}
					}
					// Cactus
					if(area_type == 3){
						// Bands narrow from the top: above 0.997 gives cactus 1, 0.995..0.997
						// gives cactus 2, 0.993..0.995 gives cactus 3, and 0.991..0.993 gives
						// cactus 4, about 0.9% in total.
						if (getCurrentBlock (new Vector3 (i, k, j)) != 0 && getCurrentBlock (new Vector3 (i, k + 1, j)) == 0) {
							rnd = Random.Range (0f, 1f);
							if (rnd > 0.997f) {
								FlexiPlanUtil.LoadPlanFile ("_cactus1.fpl", new Vector3 (i - 2, k + 2, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, false, 0, null, 2);
								is_set_already = true;
							} else if (rnd > 0.995f) {
								FlexiPlanUtil.LoadPlanFile ("_cactus2.fpl", new Vector3 (i - 2, k + 2, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, false, 0, null, 2);
								is_set_already = true;
							} else if (rnd > 0.993f) {
								FlexiPlanUtil.LoadPlanFile ("_cactus3.fpl", new Vector3 (i - 2, k + 2, j - 2), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, false, 0, null, 2);
								is_set_already = true;
							} else if (rnd > 0.991f) {
								FlexiPlanUtil.LoadPlanFile ("_cactus4.fpl", new Vector3 (i - 1, k + 1, j - 1), false, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, false, 0, null, 2);
								is_set_already = true;
							} 
						}
					}
					// Civil objs
					if(area_type == 3){
						if (getCurrentBlock (new Vector3 (i, k, j)) != 0 && getCurrentBlock (new Vector3 (i, k + 1, j)) == 0) {
							float rnd2 = Random.Range (0f, 1f);
							// A civil probability of at least 0.5 uses the house table and one of
							// at most -0.5 uses the camp table; values in between place nothing.
							// Example: rnd 0.10 in the first table gives the bench, which covers
							// 0.08..0.13.
							if (civi_p >= 0.5f) {
								rnd = Random.Range (0f, 1f);
								if (rnd < 0.04f) {
									FlexiPlanUtil.LoadPlanFile ("_sand_house.fpl", new Vector3 (i, k + 1, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.08f) {
									FlexiPlanUtil.LoadPlanFile ("_sand_house2.fpl", new Vector3 (i, k + 1, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.13f) {
									FlexiPlanUtil.LoadPlanFile ("_bench.fpl", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.16f) {
									FlexiPlanUtil.LoadPlanFile ("_desert_wall.fpl", new Vector3 (i, k + 1, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.18f) {
									FlexiPlanUtil.LoadPlanFile ("_wood_block.fpl", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								}
							} else if (civi_p <= -0.5f) {
								rnd = Random.Range (0f, 1f);
								if (rnd < 0.03f) {
									FlexiPlanUtil.LoadPlanFile ("_sand_base.fpl", new Vector3 (i, k + 1, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.08f) {
									FlexiPlanUtil.LoadPlanFile ("_tento.fpl", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.11f) {
									FlexiPlanUtil.LoadPlanFile ("_stone_tower.fpl", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								} else if (rnd < 0.14f) {
									FlexiPlanUtil.LoadPlanFile ("_stone_watch.fpl", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt (Random.Range (0f, 4f - 0.1f)), true, true, true, 0, null, 1);
									is_set_already = true;
								}
							}

						}
					}

					// WatchTower
					if (p_params.is_generate_watch_tower) {
					// NormalField
						if (area_type == 1 || area_type == 2) {
							// Towers in area types 1 and 2 need block 2 or 78 with air above and
							// have a 0.16% chance.
							if (getCurrentBlock (new Vector3 (i, k, j)) == 2 || getCurrentBlock (new Vector3 (i, k, j)) == 78) {
								if (getCurrentBlock (new Vector3 (i, k + 1, j)) == 0 && i < p_hsize - 2 && j < p_hsize - 2
								    && Random.Range (0f, 1f) < 0.0016f) {

									FlexiPlanUtil.LoadPlanFile ("watch_tower.plan", new Vector3 (i, k + 1, j), true, false, Mathf.FloorToInt(Random.Range (0f, 4f - 0.1f)), true, true, true, 0, new int[]{ 1, 2 }, 0);
									is_set_already = true;
								}
							}
						}
					
						// Desert Field
						if (area_type == 4) {
							// Area type 4 uses block 29 with air above and a 0.96% chance.
							if (getCurrentBlock (new Vector3 (i, k, j)) == 29 && getCurrentBlock (new Vector3 (i, k + 1, j)) == 0 && i < p_hsize - 2 && j < p_hsize - 2
								&& Random.Range (0f, 1f) < 0.0096f) {
							
								FlexiPlanUtil.LoadPlanFile ("_dbn_house1.plan", new Vector3 (i, k + 2, j), true, false, Mathf.FloorToInt(Random.Range (0f, 4f - 0.1f)), true, true, true, 0, new int[]{ 4 }, 0);
								is_set_already = true;
							}
						}
					}
					
				}
			}
		}

	}
		
	/// <summary>
	/// Places block 199 at y 4 in eight cells: four corners inset by 3, and four edge midpoints.
	/// Example with p_hsize 80: the corners use 3 and 76 and the midpoints use 39. Only field (0,
	/// 0) is loaded, so it expects a one-field map.
	/// </summary>
	private static void set_enemy_spawn_points (int p_hsize){
		int pos = 3;
		int half_hsize = p_hsize / 2;

		MyField fld = getField (0, 0, 0);
		if (!fld.loaded) {
			fld.load_fld ();
		}

		setBlock (pos, 4, pos, 199);
		setBlock (p_hsize - 1 - pos, 4, p_hsize - 1 - pos, 199);
		setBlock (pos, 4, p_hsize - 1 - pos, 199);
		setBlock (p_hsize - 1 - pos, 4, pos, 199);
		setBlock (half_hsize - 1, 4, pos, 199);
		setBlock (p_hsize - 1 - pos, 4, half_hsize - 1, 199);
		setBlock (half_hsize - 1, 4, p_hsize - 1 - pos, 199);
		setBlock (pos, 4, half_hsize - 1, 199);
	}

	public static void create_map_dir(string p_map_name){
		// CreateDirectory does nothing when the folder already exists, so calling this again is
		// harmless.
		Directory.CreateDirectory (FlexiDataManager.get_file_name (p_map_name));
		Directory.CreateDirectory (FlexiDataManager.get_file_name (p_map_name) + "/field");
	}
	
	/// <summary>
	/// Saves only when the current map file does not exist yet.
	/// </summary>
	public static void init_save_file(){
		if(!File.Exists(FlexiDataManager.get_file_name(FmStatManager.current_fm_file_path, false))){
			save_file_to_storage ();
		}
	}	

	public static void save_file_to_storage(){
		// A path without the .fm extension is saved as a header plus one file per field. A .fm
		// path becomes a single level built from field (0, 0).
		if(Path.GetExtension(FmStatManager.current_fm_file_path) != ".fm"){
			if(FmStatManager.current_fm_file_path == string.Empty){
				// With no path set, the map is saved as header.fhd under the test_map folder.
				FmStatManager.current_fm_file_path = "header.fhd";
				map_folder_name = "test_map";
			}
			FlexiMapHeader header = new FlexiMapHeader(map_folder_name, FLDMAX, CHUNKSZ, CHUNKMAX, CHUNKVMAX);
			// The header is written inside the map folder, under the current path's name.
			FlexiNbt.save_map_header(FlexiDataManager.get_file_name(map_folder_name + "/" + FmStatManager.current_fm_file_path), header);

			// Field
			save_all_fields();
		}else{
			if(FmStatManager.current_fm_file_path == string.Empty){
				FmStatManager.current_fm_file_path = "test_map.fm";
				map_folder_name = FmStatManager.current_fm_file_path.Replace (".fm", string.Empty);
			}
			// Only field (0, 0) is stored, which matches load_fm_file always using FLDMAX 1.
			FlexiMineLevel level = new FlexiMineLevel((short)(CHUNKMAX * CHUNKSZ), (short)(CHUNKVMAX * CHUNKSZ), flds[0,0].blocks);
			// The player's current position becomes the saved spawn, which load_fm_file reads back
			// in edit mode.
			level.p_spawn_x = vp_FPSPlayer.SP.gameObject.transform.position.x;
			level.p_spawn_y = vp_FPSPlayer.SP.gameObject.transform.position.y;
			level.p_spawn_z = vp_FPSPlayer.SP.gameObject.transform.position.z;
			FlexiNbt.save_map2(FlexiDataManager.get_file_name(FmStatManager.current_fm_file_path), level);
		}
	}

	/// <summary>
	/// Marks every field so that the next save_all_fields writes all of them.
	/// </summary>
	public static void need_save_all_fields(){
		for (int x = 0; x < FLDMAX; x++) {
			for (int z = 0; z < FLDMAX; z++) {
				flds [x, z].need_save = true;				
			}
		}
	}

	/// <summary>
	/// Writes only the fields marked need_save.
	/// </summary>
	public static void save_all_fields(){
		for (int x = 0; x < FLDMAX; x++) {
			for (int z = 0; z < FLDMAX; z++) {
				if (flds [x, z].need_save) {
					flds [x, z].save_field ();
				}
			}
		}
	}

	// insert field and chunk
	public static void insert_flds(){
		// Replaces the whole grid, so any previously loaded fields are dropped. Each chunk array
		// holds CHUNKMAX*CHUNKVMAX*CHUNKMAX null entries, 50 with the defaults.
		flds = new MyField[FLDMAX,FLDMAX];
		for (int i = 0; i < FLDMAX; i++) {
			for (int j = 0; j < FLDMAX; j++) {
				flds [i, j] = new MyField (i, j, CHUNKMAX * CHUNKSZ, CHUNKVMAX * CHUNKSZ);
				// chunk allocate
				flds [i, j].chunks = new Chunk[CHUNKMAX * CHUNKVMAX * CHUNKMAX];
			}
		}
	}

	/// <summary>
	/// Loads the 3x3 block of fields around (p_fx, p_fz), clamped to the grid. Example: p_fx 0 with
	/// FLDMAX 3 covers i 0..1.
	/// </summary>
	public static void load_next_field(int p_fx, int p_fz){
		MyField fld;
		for (int i = Mathf.Max (p_fx - 1, 0); i <= Mathf.Min (p_fx + 1, FLDMAX-1); i++) {
			for (int j = Mathf.Max (p_fz - 1, 0); j <= Mathf.Min (p_fz + 1, FLDMAX-1); j++) {
				fld = flds [i, j];
				if (!fld.loaded) {
					fld.load_fld ();
				}
			}
		}
	}

	/// <summary>
	/// The upper bounds are exclusive, so i runs from p_fx-2 to p_fx+1 after clamping.
	/// </summary>
	public static void unload_dis2_field(int p_fx, int p_fz){
		MyField fld;
		for (int i = Mathf.Max (p_fx - 2, 0); i < Mathf.Min (p_fx + 2, FLDMAX); i++) {
			for (int j = Mathf.Max (p_fz - 2, 0); j < Mathf.Min (p_fz + 2, FLDMAX); j++) {
				// The 3x3 neighbourhood that load_next_field keeps is excluded, whether by direct
				// adjacency or by diagonal.
				if (Mathf.Abs (i - p_fx) + Mathf.Abs (j - p_fz) <= 1 || (Mathf.Abs (i - p_fx) == 1 && Mathf.Abs (j - p_fz) == 1)) {
					continue;
				}
				fld = flds [i, j];
				if (fld.loaded) {
					fld.unload_fld ();
				}
			}
		}
	}

	// Chunks methods
	public static void update_all_chunks()
	{
		// Only loaded fields are flagged; the chunks of a loaded field must already exist.
		for (int f_x = 0; f_x < FLDMAX; f_x++) {
			for (int f_z = 0; f_z < FLDMAX; f_z++) {
				for (int i = 0; i < flds [f_x, f_z].chunks.Length; i++) {
					if (flds [f_x, f_z].loaded) {
						flds [f_x, f_z].chunks [i].needBlockUpdate = true;
						flds [f_x, f_z].chunks [i].needItemUpdate = true;
						flds [f_x, f_z].chunks [i].needWaterUpdate = true;
						flds [f_x, f_z].need_update = true;
					}
				}

			}
		}
	}

	/// <summary>
	/// The swap runs on every field, loaded or not, but chunk flags are set only on loaded ones.
	/// </summary>
	public static void swap_all_blocks_all_fld(short p_current_block, short p_change_block){
		
		Debug.Log ("swap_all_blocks_all_fld");
		for (int f_x = 0; f_x < FLDMAX; f_x++) {
			for (int f_z = 0; f_z < FLDMAX; f_z++) {
				flds [f_x, f_z].swap_all_blocks (p_current_block, p_change_block);
				for (int i = 0; i < flds[f_x, f_z].chunks.Length; i++) {
					if(flds[f_x, f_z].loaded){
						flds [f_x, f_z].chunks [i].needBlockUpdate = true;
						flds [f_x, f_z].chunks [i].needItemUpdate = true;
						flds [f_x, f_z].chunks [i].needWaterUpdate = true;
						flds [f_x, f_z].need_update = true;
					}
				}

			}
		}
	}
	/// <summary>
	/// Chunk Only Methods
	/// Field は共通して使うため chunk.f_x から呼び出す必要がある
	/// </summary>
	/// 
	public static short[] work_blocks;

	/// <summary>
	/// Reads the box x0..x1+1 (field-local) into work_blocks, converting to world coordinates with
	/// the chunk's field offset. There is no per-cell clip, so a box one past the field edge reads
	/// the neighbouring field when it is loaded and gets -1 when it is not.
	/// </summary>
	public static void getBothBox(Chunk chk, int x0, int y0, int z0, int x1, int y1, int z1)
	{
		if (x0 < 0 || y0 < 0 || z0 < 0 || x0 > CHUNKMAX * CHUNKSZ || y0 > CHUNKVMAX * CHUNKSZ || z0 > CHUNKMAX * CHUNKSZ
			|| x1 < 0 || y1 < 0 || z1 < 0 || x1 > CHUNKMAX * CHUNKSZ || y1 > CHUNKVMAX * CHUNKSZ || z1 > CHUNKMAX * CHUNKSZ) {
			return;
		}
		for (int y = y0; y < y1 + 2; y++) {
			for (int z = z0; z < z1 + 2; z++) {
				for (int x = x0; x < x1 + 2; x++) {
					chk_index = chk.toBlockIndex (x - x0, y - y0, z - z0);
					t = getBlock (x + chk.f_x * (CHUNKMAX * CHUNKSZ), y, z + chk.f_z * (CHUNKMAX * CHUNKSZ));
					work_blocks [chk_index] = t;
				}
			}
		}
	}


	// Put Road
	public static void put_smart_road(Texture2D _tex, int x, int z, Color p_col){
		// Compares the texels at distance width in +x, -x, +z and -z with the road colour. Four
		// matches give a 4-way crossing. Three give a 3-way crossing rotated by the missing side:
		// +x gives 3, -x gives 1, +z gives 2, -z gives 0. Opposite pairs give a straight road, 0
		// along x and 1 along z. A single match gives an end piece. Any other pattern falls
		// through to _road0.
		FlexiDataPixel road_data = FlexiDataPixel.get_data_by_color (p_col);
		// The caller has already checked that the texel's data lookup is not null.
		int width = road_data.width;
		// crossing 4 way
		if (
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_crossing = FlexiDataPixel.get_data_by_color_and_way (p_col, 4);
			put_road (road_data_crossing.file_name, x, z, 0);
			return;
		}
		// crossing 3 way
		if (!FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 3);
			put_road (road_data_3way.file_name, x, z, 3);
			return;
		}
		if (FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 3);
			put_road (road_data_3way.file_name, x, z, 1);
			return;			
		}
		if (FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			!FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 3);
			put_road (road_data_3way.file_name, x, z, 2);
			return;
		}
		if (FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 3);
			put_road (road_data_3way.file_name, x, z, 0);
			return;
		}
		// 直進 2way
		if(FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			!FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 2);
			put_road (road_data_3way.file_name, x, z, 0);
			return;
		}
		if (!FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 2);
			put_road (road_data_3way.file_name, x, z, 1);
			return;
		}
		// カーブ 1way
		if (!FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			!FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			// End pieces: a match only at -x gives rotation 3, only at +x gives 1, only at -z
			// gives 2, and only at +z gives 0.
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 1);
			put_road (road_data_3way.file_name, x, z, 3);
			return;
		}
		if (FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			!FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 1);
			put_road (road_data_3way.file_name, x, z, 1);
			return;
		}
		if (!FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			!FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 1);
			put_road (road_data_3way.file_name, x, z, 2);
			return;
		}
		if (!FlexiDataPixel.rgb_equals (_tex.GetPixel(x+width, z), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x-width, z), p_col) && 
			FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z+width), p_col) && !FlexiDataPixel.rgb_equals (_tex.GetPixel(x, z-width), p_col)) {
			FlexiDataPixel road_data_3way = FlexiDataPixel.get_data_by_color_and_way (p_col, 1);
			put_road (road_data_3way.file_name, x, z, 0);
			return;
		}
		// Reached with no matching neighbour, or with two matches on adjacent sides.
		put_road ("_road0.fpl", x, z, 0);
	}

	// putting road method
	public static void put_road(string p_name, int x, int z, int p_rot){
		// Roads go in at height 11, one below the 12 used for other pixel objects.
		FlexiPlanUtil.LoadPlanFileBin (p_name,
			new Vector3 (x, 11, z),
			true, false, p_rot, false, false, true,
			5, new int[]{ -1 }, 0);
	}

	// chunk の update Flag Set
	public static void update_next_chunks(Vector3 chunk_pos, float dmg, Vector3 p_pos, bool is_water_update, bool is_item_update, int c_dis){
		// x方向
		if (Mathf.Floor (p_pos.x + 1) - c_dis >= 0) {
			// Probes blocks c_dis away from the edited cell, floor(p_pos+1), along combinations of
			// axes, so that an edit near a chunk border also rebuilds the neighbouring chunk. Each
			// probe first checks that it stays inside 0 to the world size on the axes it moves
			// along.
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, 0, 0, is_water_update, is_item_update);
			// y方向
			if (Mathf.Floor (p_pos.y + 1) - c_dis >= 0) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, -c_dis, 0, is_water_update, is_item_update);
				// z方向
				if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, -c_dis, -c_dis, is_water_update, is_item_update);
				}
				if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, -c_dis, c_dis, is_water_update, is_item_update);
				}
			}
			if (Mathf.Floor (p_pos.y + 1) + c_dis <= CHUNKSZ * CHUNKVMAX) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, c_dis, 0, is_water_update, is_item_update);
				if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, c_dis, -c_dis, is_water_update, is_item_update);
				}
				if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, -c_dis, c_dis, c_dis, is_water_update, is_item_update);
				}
			}
		}
		// x方向
		if (Mathf.Floor (p_pos.x + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, 0, 0, is_water_update, is_item_update);
			// y方向
			if (Mathf.Floor (p_pos.y + 1) - c_dis >= 0) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, -c_dis, 0, is_water_update, is_item_update);
				// z方向
				if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, -c_dis, -c_dis, is_water_update, is_item_update);
				}
				if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, -c_dis, c_dis, is_water_update, is_item_update);
				}
			}
			if (Mathf.Floor (p_pos.y + 1) + c_dis <= CHUNKSZ * CHUNKVMAX) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, c_dis, 0, is_water_update, is_item_update);
				if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, c_dis, -c_dis, is_water_update, is_item_update);
				}
				if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
					update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, c_dis, c_dis, c_dis, is_water_update, is_item_update);
				}
			}
		}
		// y方向
		if (Mathf.Floor (p_pos.y + 1) - c_dis >= 0) {
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, -c_dis, 0, is_water_update, is_item_update);
			if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, -c_dis, -c_dis, is_water_update, is_item_update);
			}
			if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, -c_dis, c_dis, is_water_update, is_item_update);
			}
		}
		if (Mathf.Floor (p_pos.y + 1) + c_dis <= CHUNKSZ * CHUNKVMAX) {
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, c_dis, 0, is_water_update, is_item_update);
			if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, c_dis, -c_dis, is_water_update, is_item_update);
			}
			if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
				update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, c_dis, c_dis, is_water_update, is_item_update);
			}
		}
		// z方向
		if (Mathf.Floor (p_pos.z + 1) - c_dis >= 0) {
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, 0, -c_dis, is_water_update, is_item_update);
		}
		if (Mathf.Floor (p_pos.z + 1) + c_dis <= CHUNKSZ * CHUNKMAX * FLDMAX) {
			update_next_chunk (chunk_pos, p_pos.x + 1, p_pos.y + 1, p_pos.z + 1, 0, 0, c_dis, is_water_update, is_item_update);
		}
	}

	public static void update_next_chunk (Vector3 p_chunk_pos, float p_x, float p_y, float p_z, float x_offset, float y_offset, float z_offset, bool is_water_update, bool is_item_update){
		// Example with c_dis 1: p_pos.x 14.5 probes x floor(15.5)+1 = 16, which lies in chunk 1
		// and is flagged if the edit was in chunk 0. Clamping keeps probes near the world edge on
		// an edge chunk.
		Vector3 new_chunk_pos = get_chunk_pos (new Vector3 (Mathf.Floor (p_x) + x_offset, Mathf.Floor (p_y) + y_offset, Mathf.Floor (p_z) + z_offset));
		Chunk tmp_chunk = getChunk (new_chunk_pos.x, new_chunk_pos.y, new_chunk_pos.z);

		if (tmp_chunk == null) {
			return;
		}

		// Neighbours get rebuild flags only when they differ from the edited chunk. An item update
		// flags items alone; any other update flags both blocks and items.
		if ((p_chunk_pos.x != new_chunk_pos.x || p_chunk_pos.y != new_chunk_pos.y || p_chunk_pos.z != new_chunk_pos.z)) {
			if (is_item_update) {
				tmp_chunk.needItemUpdate = true;
			} else {
				tmp_chunk.needBlockUpdate = true;
				tmp_chunk.needItemUpdate = true;
			}
			if (is_water_update) {
				tmp_chunk.needWaterUpdate = true;
			}
		}
		// Every probed chunk, including the edited one, gets priority 1 and marks its field for
		// update.
		tmp_chunk.update_priority = 1;
		flds [tmp_chunk.f_x, tmp_chunk.f_z].need_update = true;
	}

	// チャンクにダメージを与える
	// Damage -1 = Create
	// 普通にブロックアクセスと違って処理が独立している
	public static Vector3 get_damage_block_pos(float dmg, Vector3 p_pos){
		Vector3 target_pos;
		// The hit point lies on a block face, so an integral coordinate (checked x, then y, then
		// z) gives the face axis. target_block is the cell floor(p+1). On that axis the result is
		// floor(p) or floor(p+1), depending on whether that cell is empty or 8, solid, or an
		// object, and on whether the call breaks (dmg of 0 or more, or edit block_mode 1) or
		// places.
		int target_block = getBlock (Mathf.FloorToInt (p_pos.x+1), Mathf.FloorToInt (p_pos.y+1), Mathf.FloorToInt (p_pos.z+1));
		// ぴったし置かれたケース
		if (Mathf.Floor (p_pos.x) == p_pos.x) {
			// Example at p_pos (3.0, 5.4, 7.2), which reads cell (4, 6, 8): breaking a solid cell
			// gives (4, 6, 8) and placing gives (3, 6, 8). When that cell is empty the two are
			// swapped. Objects are treated like empty cells.
			switch(target_block){
			case 0:
			case 8:
				// 壊す or 置く
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			default:
                if (!flexi_block_util.is_object(target_block))
                {
                    if (dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1))
                    {
                        target_pos = new Vector3(Mathf.Floor(p_pos.x + 1), Mathf.Floor(p_pos.y + 1), Mathf.Floor(p_pos.z + 1));
                    }
                    else {
                        target_pos = new Vector3(Mathf.Floor(p_pos.x), Mathf.Floor(p_pos.y + 1), Mathf.Floor(p_pos.z + 1));
                    }
                    break;
                }
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			}
		} else if (Mathf.Floor (p_pos.y) == p_pos.y) {
			switch(target_block){
			case 0:
			case 8:
				// 壊す or 置く
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y), Mathf.Floor (p_pos.z + 1));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			default:
				if(!flexi_block_util.is_object(target_block)){
					if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
						target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
					} else {
						target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y), Mathf.Floor (p_pos.z + 1));	
					}
					break;
				}
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y), Mathf.Floor (p_pos.z + 1));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			}
		} else if (Mathf.Floor (p_pos.z) == p_pos.z) {
			switch(target_block){
			case 0:
			case 8:
				// 壊す or 置く
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			default:
				if(!flexi_block_util.is_object(target_block)){
					if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
						target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
					} else {
						target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z));	
					}
					break;
				}
				if(dmg >= 0 || (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)){
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z));
				} else {
					target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
				}
				break;
			} 
		} else {
			// With no integral coordinate, the hit is inside a cell and that cell floor(p+1) is
			// used.
			target_pos = new Vector3 (Mathf.Floor (p_pos.x + 1), Mathf.Floor (p_pos.y + 1), Mathf.Floor (p_pos.z + 1));
		}

		return target_pos;
	}

	public static void update_edge_chunk(Chunk p_chunk){
		// When the chunk lies on a field's outer chunk ring and a neighbouring field exists, the
		// touching chunk in that field is flagged. Corner chunks also flag the diagonal field.
		if (p_chunk.f_x > 0 && p_chunk.chx == 0) {
			update_offset_chunk (p_chunk, -1, 0);
			if (p_chunk.f_z > 0 && p_chunk.chz == 0) {
				update_offset_chunk (p_chunk, -1, -1);
			}
			if (p_chunk.f_z < FLDMAX - 1 && p_chunk.chz == CHUNKMAX - 1) {
				update_offset_chunk (p_chunk, -1, 1);
			}
		}
		if (p_chunk.f_x < FLDMAX - 1 && p_chunk.chx == CHUNKMAX - 1) {
			update_offset_chunk (p_chunk, 1, 0);
			if (p_chunk.f_z > 0 && p_chunk.chz == 0) {
				update_offset_chunk (p_chunk, 1, -1);
			}
			if (p_chunk.f_z < FLDMAX - 1 && p_chunk.chz == CHUNKMAX - 1) {
				update_offset_chunk (p_chunk, 1, 1);
			}
		}
		if (p_chunk.f_z > 0 && p_chunk.chz == 0) {
			update_offset_chunk (p_chunk, 0, -1);
		}
		if (p_chunk.f_z < FLDMAX - 1 && p_chunk.chz == CHUNKMAX - 1) {
			update_offset_chunk (p_chunk, 0, 1);
		}
	}

	public static void update_offset_chunk(Chunk p_chunk, int ox, int oz){
		// Adds the offset in world chunk coordinates, so ox and oz of -1..1 step exactly one chunk
		// into the adjacent field. The caller's edge checks keep the field index inside the grid.
		Chunk n_chunk = getChunk (p_chunk.chx + p_chunk.f_x * CHUNKMAX + ox, p_chunk.chy, p_chunk.chz + p_chunk.f_z * CHUNKMAX + oz);
		if (n_chunk == null) {
			return;
		}
		n_chunk.needBlockUpdate = true;
		n_chunk.needWaterUpdate = true;
		n_chunk.needItemUpdate = true;
		flds [p_chunk.f_x + ox, p_chunk.f_z + oz].need_update = true;
	}

	/// <summary>
	/// dmg of 0 or more breaks, adding damage until the block's HP is reached. A negative dmg
	/// places a block, and for an RPC its magnitude is the block id. Both paths end by flagging the
	/// chunk, its field and the neighbouring chunks.
	/// </summary>
	public static void chunk_damage(float dmg, Vector3 pos, bool is_rpc = false){
		
		if (FlexiGameController.is_pvp_waiting ()) {
			return;
		}
		// フリックしたまま置いてしまう問題
		vp_FPSCamera.SP.is_stay_mouse = true;
		Vector3 chunk_pos;

		// The target cell is chosen from the face that was hit, before any field lookup.
		Vector3 target_pos = get_damage_block_pos (dmg, pos);

		// Get Field
		MyField fld = getField ((int)target_pos.x, (int)target_pos.y, (int)target_pos.z);
		// A target outside the world ends the call.
		if (fld == null) {
			return;
		}
		// The chunk comes from the clamped chunk position of the target cell.
		chunk_pos = get_chunk_pos (new Vector3 (target_pos.x, target_pos.y, target_pos.z));
		Chunk chk = getChunk (chunk_pos.x, chunk_pos.y, chunk_pos.z);
		bool is_water_process = false;
		bool is_item_process = false;

		// Same local index as getBlock but without the loaded check. The range test below catches
		// a y outside the field height.
		int target_index = toIndex((int)target_pos.x - fld.x*CHUNKMAX*CHUNKSZ, (int)target_pos.y, (int)target_pos.z - fld.z*CHUNKMAX*CHUNKSZ
								, CHUNKMAX*CHUNKSZ);
		if (target_index >= fld.blocks.Length || target_index < 0) {
            return;
        }

		int target_block = fld.blocks [target_index];

        // 壊
    #region "Break Block Zone"
        if(dmg >= 0){
			// Empty cells, cells holding 8 and unbreakable blocks take no damage.
			switch (target_block) {
			case 0:
			case 8:
				return;
			default:
				if (flexi_block_util.is_unbreakable (target_block)) {
					return;
				}
				break;
			}
			// A networked game forwards the raw dmg and hit point so the peer works out the target
			// itself; is_rpc stops the peer from sending it back.
			if (!FlexiNetworkManager.is_local_game () && !is_rpc) {
				FlexiGameController.SP.send_rpc_damage (dmg, pos);
			}
			// The byte cast drops the fraction, so 2.7 adds 2. The HP table is indexed by id %
			// 10000, which strips the rotation added at placement. Example: 30012 uses hps[12].
			fld.damages [target_index] += (byte)dmg;
			// Below HP only the counter changes, so the call ends without flagging any chunk.
			if (fld.damages [target_index] < flexi_block_util.block_hps [fld.blocks [target_index] % 10000]) {
				return;
			}
			// object は item のアップデートとブロックの更新が必要
			if (flexi_block_util.is_object (target_block)) {				
				chk.needItemUpdate = true;
				is_item_process = true;
			}

			// The counter is reset so that a new block in this cell starts undamaged.
			fld.damages [target_index] = 0;

			// 破壊時のデブリInstant
			FlexiGameController.need_scan = true;
			// The half-block offset moves the effect from the target value to the cell it names.
			GameObject eff = (GameObject)Object.Instantiate (flexi_prefab_manager.SP.effect_prefabs [1], target_pos - new Vector3 (0.5f, 0.5f, 0.5f), Quaternion.identity);
			bk_debri_cs eff_se = eff.GetComponent<bk_debri_cs> ();
			eff_se.gene_debris (target_block);

			setBlock (target_pos.x, target_pos.y, target_pos.z, 0);
        }
        // Add Block
    #endregion
    #region "Add Block Zone"
        if(dmg < 0 && (is_rpc || (short)UserPlayer.local_player.weapon_slots_num [UserPlayer.current_cursor_index - 1] > 0)){
			// The top five rows refuse placement. Example: with a height of 32, y 27 and up are
			// rejected.
			if (target_pos.y >= CHUNKVMAX * CHUNKSZ - 5) {
				Debug.Log ("block v limit");
				return;
			}
			Vector3 p_pos_under = getCurrentBlockPos (vp_FPSPlayer.SP.transform.position);
			Vector3 p_pos = getCurrentBlockPos (vp_FPSPlayer.SP.transform.position + new Vector3 (0, 1, 0));
			Vector3 p_pos_head = getCurrentBlockPos (vp_FPSPlayer.SP.transform.position + new Vector3 (0, 2, 0));

			// Placing into the player's feet or body cell is refused when the body or head cell is
			// occupied.
			if (p_pos_under == target_pos || p_pos == target_pos) {
				if (getBlock (p_pos.x, p_pos.y, p_pos.z) != 0 || getBlock (p_pos_head.x, p_pos_head.y, p_pos_head.z) != 0) {
					return;
				}
			} 

			// なぜかひとつうえにおいてたいので対策

			if (p_pos == target_pos) {
				return;
			}
			int target_block2 = getBlock (target_pos.x, target_pos.y, target_pos.z);
			// water update
			if (target_block2 == 8) {
				chk.needWaterUpdate = true;
				is_water_process = true;
			} else if ((FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1)) {
				// creative mode
				if (target_block2 == 0) {
					return;
				}
			} else if (target_block2 == 0) {

			} else if (!flexi_block_util.is_object (target_block2)) {
				return;
			}

			if (!FlexiNetworkManager.is_local_game () && !is_rpc) {
				// The block id travels as a negative dmg; the peer recovers it with Mathf.Abs
				// below.
				FlexiGameController.SP.send_rpc_damage (-1 * UserPlayer.current_set_block, pos);
			}

			// put on air
			int c_cursor_block;
			if (is_rpc) {
				c_cursor_block = Mathf.Abs ((int)dmg);
			} else {
				c_cursor_block = Mathf.Abs (UserPlayer.current_set_block);
			}
			// check rotatable
			if (flexi_block_util.is_rotatable (c_cursor_block)) {
				// The rotation is stored as a multiple of 10000. Example: block 12 facing rotation
				// 3 becomes 30012.
				c_cursor_block += get_rot_num () * 10000;
			}
			// replace water
			if (c_cursor_block == 8) {
				chk.needWaterUpdate = true;
				is_water_process = true;
			}

			// add depend on cursor
			if(c_cursor_block == 207){
				// Placing 207 writes 0.
				c_cursor_block = 0;
			}

			// Id 104 loads the current plan file at the target instead of placing a single block.
			// Weapon ids end the call without any change or flag.
			if (c_cursor_block != 104) {
				if (!flexi_block_util.is_weapon(c_cursor_block)) {
					// Block mode 2 takes two clicks. The first stores the start cell, with
					// Vector3.zero meaning unset, and places one block unless the id is 208. The
					// second either scans the area for 208 or fills the box inclusively, then
					// clears the start and rebuilds all chunks.
					if (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 2) {
						if (FlexiGameController.SP.edit_start_block_pos == Vector3.zero) {
							FlexiGameController.SP.edit_start_block_pos = target_pos;
							if (c_cursor_block != 208) {
								setBlock (target_pos.x, target_pos.y, target_pos.z, c_cursor_block);
							}
						} else {
							if (c_cursor_block == 208) {
								Debug.Log ("Scan area for preset");
								FlexiPlanUtil.exec_scan_area (FlexiGameController.SP.edit_start_block_pos, target_pos);
							} else {
								fill2 ((int)FlexiGameController.SP.edit_start_block_pos.x, (int)FlexiGameController.SP.edit_start_block_pos.y, (int)FlexiGameController.SP.edit_start_block_pos.z,
								(int)target_pos.x, (int)target_pos.y, (int)target_pos.z,
								c_cursor_block);
								FlexiGameController.SP.edit_start_block_pos = Vector3.zero;

								update_all_chunks();
							}

						}
					} else {
						// Ids 206, 209 and 210 spawn titan types 1, 3 and 2 a hundred units above
						// the cell, only on the client that placed them. Id 110 is a plain block
						// in edit mode and a sentry gun otherwise.
						if (c_cursor_block == 206) {
							if (!is_rpc) {
								FlexiObjectSpawn.SP.spawn_titan (1, target_pos + new Vector3 (-0.5f, 100, -0.5f));
								FlexiObjectSpawn.SP.titan_spawn_eff (target_pos + new Vector3 (-0.5f, -0.5f, -0.5f));
							}
						} else if (c_cursor_block == 209) {
							if(!is_rpc){
								FlexiObjectSpawn.SP.spawn_titan (3, target_pos + new Vector3 (-0.5f, 100, -0.5f));
								FlexiObjectSpawn.SP.titan_spawn_eff (target_pos + new Vector3 (-0.5f, -0.5f, -0.5f));
							}
						} else if (c_cursor_block == 210) {
							if(!is_rpc){
								FlexiObjectSpawn.SP.spawn_titan (2, target_pos + new Vector3 (-0.5f, 100, -0.5f));
								FlexiObjectSpawn.SP.titan_spawn_eff (target_pos + new Vector3 (-0.5f, -0.5f, -0.5f));
							}
						} else if (c_cursor_block == 110) {
							if (FmStatSharp.is_edit_mode) {
								setBlock (target_pos.x, target_pos.y, target_pos.z, c_cursor_block);
							} else {
								if (!is_rpc) {
									FlexiObjectSpawn.SP.put_sentry_gun (target_pos);
								}
							}
						} else {
							setBlock (target_pos.x, target_pos.y, target_pos.z, c_cursor_block);
						}
					}
				} else {
					return;
				}
			} else {
				FlexiPlanUtil.LoadPlanFile (FmStatManager.current_plan_file_path, target_pos, false, true, get_rot_num());
			}

			// decrease block
			if (!FmStatSharp.is_edit_mode && !is_rpc) {
				// Play mode uses up one item from the slot; edit mode and RPCs do not.
				UserPlayer.local_player.weapon_slots_num [UserPlayer.current_cursor_index - 1] --;
			}

			if (!is_rpc) {
				// An empty slot is cleared and the weapon is reselected before the slot display
				// refreshes.
				if ((short)UserPlayer.local_player.weapon_slots_num [UserPlayer.current_cursor_index - 1] <= 0) {
					UserPlayer.local_player.weapon_slots[UserPlayer.current_cursor_index-1] = 0;
					vp_FPSPlayer.SP.set_current_weapon (UserPlayer.current_cursor_index);
				}
				FlexiGameController.SP.refresh_slots ();
			}
		}
    #endregion
        // Also reached when dmg is negative but the place condition failed, so the chunk is
        // flagged even then.
        chk.needBlockUpdate = true;
		chk.needItemUpdate = true;

		// The edited chunk gets priority 0, ahead of the neighbours, which update_next_chunk sets
		// to 1.
		chk.update_priority = 0;

		chk.is_changed = true;

		// Both flags are needed: need_update drives the rebuild and need_save makes
		// save_all_fields write the field.
		fld.need_update = true;
		fld.need_save = true;

		// Update Around Chunk
		update_next_chunks(chunk_pos, dmg, pos, is_water_process, is_item_process, Chunk.CHUNK_UPD_DIS);

	}

	public static int get_rot_num(){
		// Maps yaw to a 0..3 rotation in 90-degree sectors: 135..225 gives 0, 225..315 gives 1,
		// 315..45 gives 2, and 45..135 gives 3. Example: a yaw of 100 returns 3. Euler angles lie
		// in 0..360, so the final return acts only as a fallback.
		float rot_y = vp_FPSPlayer.SP.transform.eulerAngles.y;
		
		// rotate 2 num
		if (rot_y >= 135 && rot_y < 225) {
			return 0;
		}
		if (rot_y >= 315 || rot_y < 45) {
			return 2;
		}
		if (rot_y >= 45 && rot_y < 135) {
			return 3;
		}
		if (rot_y >= 225 && rot_y < 315) {
			return 1;
		}
		return 0;
	}
}
