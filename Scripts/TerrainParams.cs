// The game's TerrainParams: the settings of world generation.
/// <summary>
/// Settings for generating a world when a stage has no map file (MyWorld.generateField and
/// FlexiPerlinTerrain). Set in the inspector of GenerateTerrainParams; the values here are the
/// defaults, which give one field of plain terrain with a sea and no plan files needed.
/// </summary>
[System.Serializable]
public class TerrainParams
{
	// World size in chunks: horizontal chunks per field, vertical chunks, and fields per side.
	public int chunk_h_size = 5;
	public int chunk_v_size = 2;
	public int fld_size = 1;

	// FlexiPerlinTerrain seeds its nine noise generators with perlin_seed to perlin_seed + 8.
	public int perlin_seed = 0;
	// Sea level: the sea fills y 1 to ground_level - 1, and the surface at ground_level and one
	// below is sand.
	public int ground_level = 8;
	// Octaves of every terrain noise, and the height range of grass and snow hills (0 to p_height1).
	public int p_octave1 = 4;
	public float p_height1 = 35f;

	public bool is_generate_terrain = true;
	public bool is_generate_sea = true;
	public bool is_generate_stream = false;
	public bool is_generate_cave = false;
	public bool is_generate_kusa = false;

	// Trees, rocks and towers are plan files, placed only when is_put_plan_objs is set.
	public bool is_put_plan_objs = false;
	public bool is_generate_tree = false;
	public bool is_generate_rock = false;
	public bool is_generate_watch_tower = false;

	// Roads and towns from a pixel map (multi-field worlds only), and a dungeon from a PNG.
	public bool is_put_obj_by_pixel = false;
	public bool is_pro_dungeon = false;

	// With is_fixed_area_type every column has fixed_area_type (FlexiPerlinTerrain.AREA_TYPE_*).
	public bool is_fixed_area_type = false;
	public int fixed_area_type = 1;
}
