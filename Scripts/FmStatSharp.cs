// The game's FmStatSharp: its global flags and the current choices that carry from the menus into the game scene.
using UnityEngine;

public static class FmStatSharp {

	// platform (check_platform)
	public static bool isMobile = false;
	// on-screen controls are hidden unless FlexiSystemSetup finds a mobile platform
	public static bool force_hide_mobile_ctrl = true;

	// release switches: a true value takes that feature out (FlexiActByRelease)
	public static bool is_no_multiplayer_release = false;
	public static bool is_no_adventure_mode_release = false;
	public static bool is_no_human_base_mode_release = false;

	// dedicated server (hf_dedicated_server)
	public static bool is_dedicated = false;
	public static bool is_batch_mode = false;
	public static int server_port = 7777;
	public static string server_name = "Dedicated Server";
	public static string server_password = string.Empty;
	public static int server_player_max = 8;

	// game kind (FlexiGameMode.SetGemeVals)
	public static bool is_local_game = true;
	public static bool is_edit_mode = false;
	public static bool is_custom_map = false;
	public static bool is_custom_multi = false;
	// friendly fire
	public static bool is_ff = false;
	public static bool is_admin = false;

	// current stage (FlexiGameMode.SetGemeStage); null until a stage is chosen
	public static GameStage current_game_stage = null;
	public static string current_stage_name = string.Empty;
	public static int stage_background_index = 0;
	public static int[][] zombie_preset = null;

	// world: 1 is a single-field .fm map, 2 a multi-field .fhd map
	public static int world_type = 1;
	// edit mode's block tool: 0 normal, 1 creative (the block hit is replaced), 2 box between two clicks
	public static int block_mode = 0;
	// the map an edit map starts from ("<fm_file_name>.fm" in the stream folder); empty means none
	public static string edit_base_map_path = string.Empty;
	public static Vector3 plan_preview_offset = Vector3.zero;
	public static bool is_block_shadow = true;

	// match state
	public static float game_play_time = 0f;
	public static bool is_mission_success = false;
	public static bool is_force_disconnect = false;
	public static bool is_player_no_move = false;
	public static bool is_item_slots_disp = false;

	// player
	// the skin array of the equipped head (ShopItem.GetSkinInd): [3] material, [6] team (-1 none)
	public static int[] player_skin_ind = new int[] {0, 0, 0, 0, 0, 0, -1};
	public static float sentry_attack_power = 0f;
	public static int sentry_stock_ammo = 0;
	// fields of view in degrees; the options screen sets them (FlexiOptionsUI.get_fov_size: 60..120, hand 60..90)
	public static float basic_fov = 60f;
	public static float hand_fov = 60f;

	// scene flow: empty means menu_home
	public static string pre_scene_name = string.Empty;
	public static string after_player_name_scene = string.Empty;

	/// <summary>
	/// Sets the platform flags from Application.platform. The first call of a run also fills the
	/// match rule table (FlexiRuleGameMode.modes, which every FlexiGameMode rule query indexes) and
	/// reads the saved field of view, since every start passes here (FlexiSystemSetup, FlexiMineController).
	/// </summary>
	public static void check_platform() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			isMobile = true;
		} else {
			isMobile = false;
		}

		if (FlexiRuleGameMode.modes == null) {
			FlexiRuleGameMode.cache_rule_game_modes();
			FlexiOptionsUI.load_fov_data();
		}
	}
}
