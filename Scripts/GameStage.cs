// The game's GameStage: a stage (map and rules) the menus choose and the game scene plays; its levels come from GameStageLevelData.
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class GameStage {

	/// <summary>
	/// The world map's stages, in the order of GameStageLevelData; the classic mode's stage select
	/// and the map editor's base maps cycle through them.
	/// </summary>
	public static string[] BASE_STAGES = {
		"base_GARBAGE", "base_TOWN", "base_ROCK", "base_AMBUSH", "base_CITY",
		"base_ROCK2", "base_METRO", "base_FOREST", "base_FOREST2", "base_JAIL",
		"base_DEATH_JET", "base_HELIPAD", "base_DESERT_BASE", "base_BUILDING", "base_DESERT",
		"base_PYRAMID", "base_WALL", "base_pvp", "base_SNOW", "base_MUSEUM",
		"base_WHOUSE", "base_ARENA", "base_FUEL", "base_BRIDGE", "base_EMPIRE"
	};

	/// <summary>
	/// The multiplayer maps, by the map index rooms and servers pass around: every base stage.
	/// </summary>
	public static string[] CLLASIC_STAGES = BASE_STAGES;

	public string name;
	public string show_name;
	// Resources path of the stage's thumbnail
	public string sprite;
	// the map file in the stream folder, without ".fm"
	public string fm_file_name;

	// match rule (FlexiRuleGameMode id) and round length in seconds
	public int game_mode;
	public float round_time;
	public int background_index;

	// zombie types by game level: preset i is used from game level i * z_preset_interval on
	public int[][] zombie_preset;
	public int z_preset_interval;
	// seconds between zombie spawns
	public float z_interval;
	// added to the zombie level in challenge mode (no stage level chosen)
	public int start_game_level;
	// the operation played when no stage level is chosen; null plays none
	public string operation_cd;
	// 2 once the mission manager runs an operation
	public int wave_mode = 1;

	// multiplayer rules this map hosts
	public bool can_coop;
	public bool can_dm;
	public bool can_tdm;
	public bool can_area_cont;

	public List<GameStageLevel> game_stage_levels;
	// the level chosen on the world map; null means challenge mode
	public GameStageLevel current_game_stage_level = null;

	public GameStage(
			string p_name,
			string p_show_name,
			string p_sprite,
			string p_fm_file_name,
			int p_game_mode,
			float p_round_time,
			int p_background_index,
			int[][] p_zombie_preset,
			int p_z_preset_interval,
			float p_z_interval,
			int p_start_game_level,
			string p_operation_cd,
			bool p_is_multi_map) {
		name = p_name;
		show_name = p_show_name;
		sprite = p_sprite;
		fm_file_name = p_fm_file_name;

		game_mode = p_game_mode;
		round_time = p_round_time;
		background_index = p_background_index;

		zombie_preset = p_zombie_preset;
		z_preset_interval = p_z_preset_interval;
		z_interval = p_z_interval;
		start_game_level = p_start_game_level;
		operation_cd = p_operation_cd;

		can_coop = p_is_multi_map;
		can_dm = p_is_multi_map;
		can_tdm = p_is_multi_map;
		can_area_cont = p_is_multi_map;

		game_stage_levels = GameStageLevelData.GetGameStageLevels(p_name);
	}

	/// <summary>
	/// Builds a new instance on every call, so changes to one (game_mode, the chosen level) stay
	/// with it. Null for an unknown name.
	/// </summary>
	public static GameStage GetGameStage(string p_name) {
		// the custom maps' and the editor's settings; their map file is set by the caller
		if (p_name == "test") {
			return new GameStage(p_name, "TEST", "stage_thumbs/test", "test", FlexiGameMode.GAME_MODE_PVE, 200f, 0,
				ZombieInfoData.CUSTOM, 10, 2f, 0, null, false);
		}
		// the human base, free to walk around
		if (p_name == "ghq") {
			return new GameStage(p_name, "GHQ", "stage_thumbs/ghq", "human_base2", FlexiGameMode.GAME_MODE_INFINI_PVE, 200f, 0,
				ZombieInfoData.DEFAULT_PRE, 10, 2f, 0, null, false);
		}
		// base stages: missions, counted-up time; "base_DESERT_BASE" shows "DESERT BASE"
		if (System.Array.IndexOf(BASE_STAGES, p_name) >= 0) {
			return new GameStage(p_name, p_name.Substring(5).Replace('_', ' ').ToUpper(), "stage_thumbs/" + p_name, p_name,
				FlexiGameMode.GAME_MODE_INFINI_PVE, 200f, 0, ZombieInfoData.DEFAULT_PRE, 10, 2f, 0, "nodef_inf", true);
		}

		return null;
	}

	public static GameStage GetGameStageByBaseIndex(int p_index) {
		return GetGameStage(BASE_STAGES[p_index]);
	}

	/// <summary>
	/// True when the map file ("<name>.fm") is in the stream folder.
	/// </summary>
	public static bool stage_file_exists(string p_map_file_name) {
		if (p_map_file_name == null || p_map_file_name == string.Empty) {
			return false;
		}

		return File.Exists(FlexiDataManager.get_file_name(p_map_file_name, "stream"));
	}
}
