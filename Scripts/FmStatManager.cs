// The game's FmStatManager: the map and plan files the next game scene loads, and the size of a new edit map.
public static class FmStatManager {
	// the map file to load: "<name>.fm" (one field) or a header file "<name>.fhd"; empty means the default map
	public static string current_fm_file_path = string.Empty;
	// the map file chosen in the adventure list
	public static string work_current_fm_file_path = string.Empty;
	// the plan file block 104 builds; empty means none
	public static string current_plan_file_path = string.Empty;

	// a new edit map's size in chunks (FlexiMapEdit sets 3 by 2 by default)
	public static int map_edit_chunk_wsize = 3;
	public static int map_edit_chunk_vsize = 2;
}
