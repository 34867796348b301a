/*
 * Keeps the active rule mode and multiplayer setting as static state and keeps the shared flags in
 * FmStatSharp in step with them. A setting id drives SetGemeVals, which sets the edit, custom-map,
 * custom-multi and is_ff flags. A GameStage passed to SetGemeStage fills the stage name,
 * background, zombie preset and map path, and the rule mode on non-dedicated peers. The queries
 * index FlexiRuleGameMode.modes by current_rule_game_mode or a passed mode; only
 * get_multi_gmode_text checks the range.
 */
using UnityEngine;

public static class FlexiGameMode {
	/// <summary>
	/// Rule modes, used as indexes into FlexiRuleGameMode.modes through current_rule_game_mode.
	/// </summary>
	public const int GAME_MODE_PVE = 0;
	public const int GAME_MODE_INFINI_PVE = 1;
	public const int GAME_MODE_DEATHMATCH = 2;
	public const int GAME_MODE_TEAM_DEATHMATCH = 3;

	public const int GAME_MODE_BASE = 4;
	public const int GAME_MODE_AREA_CONTROL = 5;

	/// <summary>
	/// Setting ids held in current_multi_mode and switched on by SetGemeVals.
	/// </summary>
	public const int LOCAL_PRESET = 1;
	public const int LOCAL_EDIT = 2;
	public const int LOCAL_EDIT_PLAY = 3;
	public const int MULTI_PRESET = 4;
	public const int MULTI_CUSTOM = 5;
	public const int LOCAL_ADVENTURE = 6;
	public const int MULTI_PVP = 7;
	public const int MULTI_PVP_CUSTOM = 8;
	public const int MULTI_TEAM_PVP = 9;
	public const int MULTI_TEAM_PVP_CUSTOM = 10;
	
	public static int current_rule_game_mode = GAME_MODE_PVE;

	public static int current_multi_mode = LOCAL_PRESET;

	public static int[] multi_game_modes = new int[] {LOCAL_PRESET,
		LOCAL_EDIT,
		LOCAL_EDIT_PLAY,	
		MULTI_CUSTOM,
	};

	public static void SetGemeMode(int p_multi_mode) {
		SetGemeVals (p_multi_mode);
	}

	public static void SetGemeMode(int p_multi_mode, string stage_name) {
		SetGemeVals (p_multi_mode);
		SetGemeStage (stage_name);
	}

	public static void SetGemeMode(int p_multi_mode, GameStage p_stage) {
		SetGemeVals (p_multi_mode);
		SetGemeStage (p_stage);
	}

	/// <summary>
	/// The explicit file name is set after SetGemeStage, so it replaces the stage's own
	/// fm_file_name + ".fm".
	/// </summary>
	public static void SetGemeMode(int p_multi_mode, GameStage p_stage, string p_file_name) {
		SetGemeVals (p_multi_mode);
		SetGemeStage (p_stage);
		FmStatManager.current_fm_file_path = p_file_name;
	}

	/// <summary>
	/// Setting 2 turns edit mode on, 3 turns custom map on and 5 turns custom multi on. Settings 1,
	/// 4, 6, 7 and 9 clear all four flags, and is_ff ends false in every branch. Any other value,
	/// such as 8 or 10, only updates current_multi_mode and leaves the flags as they were.
	/// </summary>
	public static void SetGemeVals(int p_multi_mode) {
		current_multi_mode = p_multi_mode;
		
		if (p_multi_mode == 1) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 2) {
			FmStatSharp.is_edit_mode = true;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 3) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = true;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 4) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 5) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = true;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 6) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 7) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		} else if (p_multi_mode == 9) {
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.is_ff = false;
		}
	}

	/// <summary>
	/// Host path: maps the rule mode to a setting id through the custom or non-custom column,
	/// applies the flags, then writes the rule mode to the stage and to the static field.
	/// GetRoundTime reads current_rule_game_mode, so it has to come after that assignment.
	/// </summary>
	public static void SetMultiplayerGameMode(bool p_is_custom_host, int p_rule_mode) {
		Debug.Log ("**** SetMultiplayerGameMode **** " + p_is_custom_host + " / " + p_rule_mode);
		int setting_mode = GetMultiplayerGameMode (p_is_custom_host, p_rule_mode);
		SetGemeMode (setting_mode);
		Debug.Log ("**** is_ff **** " + FmStatSharp.is_ff);
		
		FmStatSharp.current_game_stage.game_mode = p_rule_mode;
		current_rule_game_mode = p_rule_mode;
		GameParams.ROUND_TIME_MODE = GetRoundTimeMode (p_rule_mode);
		GameParams.MULTI_ROUND_TIME = GetRoundTime ();
	}

	/// <summary>
	/// SetGemeStage copies the "test" stage's mode into current_rule_game_mode on non-dedicated
	/// peers, so the rule mode is assigned afterwards to override it. Round timing is not set on
	/// this path.
	/// </summary>
	public static void SetMultiplayerGameModeForClient(int p_rule_mode) {
		SetGemeStage ("test");
		int setting_mode = FlexiGameMode.GetMultiplayerGameMode (false, p_rule_mode);
		SetGemeMode (setting_mode);

		FmStatSharp.current_game_stage.game_mode = p_rule_mode;
		current_rule_game_mode = p_rule_mode;
	}

	/// <summary>
	/// No range check here: p_rule_mode must be a valid index into FlexiRuleGameMode.modes.
	/// </summary>
	public static int GetMultiplayerGameMode(bool p_is_custom_host, int p_rule_mode) {
		if (p_is_custom_host) {
			return FlexiRuleGameMode.modes [p_rule_mode].setting_game_mode_in_custom;
		} else {
			return FlexiRuleGameMode.modes [p_rule_mode].setting_game_mode_in_noncustom;
		}
	}

	public static void SetGemeStage(string stage_name) {
		GameStage newStage = GameStage.GetGameStage (stage_name);
		SetGemeStage (newStage);
	}

	/// <summary>
	/// A dedicated server keeps its current rule mode rather than taking the stage's. The map path
	/// appends ".fm" to the stage's fm_file_name, so "castle" becomes "castle.fm".
	/// </summary>
	public static void SetGemeStage(GameStage p_game_stage) {
		FmStatSharp.current_game_stage = p_game_stage;
		FmStatSharp.current_stage_name = p_game_stage.name;
		FmStatSharp.stage_background_index = p_game_stage.background_index;
		FmStatSharp.zombie_preset = p_game_stage.zombie_preset;
		if (!FmStatSharp.is_dedicated) {
			current_rule_game_mode = FmStatSharp.current_game_stage.game_mode;
		}
		
		FmStatManager.current_fm_file_path = p_game_stage.fm_file_name + ".fm";
	}
	
	public static bool is_pvp_mode() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].is_pvp_mode;
	}

	public static bool is_team_base_pvp_mode() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].is_team_base_pvp_mode;
	}
	
	public static bool is_control_point_pvp_mode() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].is_control_point_pvp_mode;
	}
	
	public static bool is_team_score_limit() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].is_team_score_limit;
	}

	public static int GetTeamScoreLimit() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].team_score_limit;
	}

	public static int GetRoundTimeMode(int p_game_mode) {
		return FlexiRuleGameMode.modes [p_game_mode].round_time_mode;
	}

	public static float GetRoundTime() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].round_time;
	}

	/// <summary>
	/// True when the current stage has no level object; current_game_stage itself must be set.
	/// </summary>
	public static bool is_challenge_mode() {
		if (FmStatSharp.current_game_stage.current_game_stage_level == null) {
			return true;
		}
		return false;
	}

	public static int GetPvpMinimumPlayerCnt() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].pvp_minimum_player_count;
	}

	public static int GetPvpRewaitPlayerCnt() {
		return FlexiRuleGameMode.modes [current_rule_game_mode].pvp_rewait_player_count;
	}

	/// <summary>
	/// Out-of-range modes return a fixed placeholder instead of throwing.
	/// </summary>
	public static string get_multi_gmode_text(int p_mode) {
		if (p_mode < 0 || p_mode >= FlexiRuleGameMode.modes.Length) {
			return "UKNOWN";
		}
		return FlexiRuleGameMode.modes [p_mode].multi_mode_name;
	}

	/// <summary>
	/// Only four rule modes can match, each through its own stage flag; for example,
	/// TEAM_DEATHMATCH with can_tdm set returns true. GAME_MODE_PVE, GAME_MODE_BASE, any other
	/// value and a null stage return false.
	/// </summary>
	public static bool is_multiplay_mode_compatible_map(int p_rule_mode, GameStage p_stage) {
		if (p_stage == null) {
			return false;
		}

		if (p_rule_mode == FlexiGameMode.GAME_MODE_INFINI_PVE && p_stage.can_coop) {
			return true;
		} 
		if (p_rule_mode == FlexiGameMode.GAME_MODE_DEATHMATCH && p_stage.can_dm) {
			return true;
		} 
		if (p_rule_mode == FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH && p_stage.can_tdm) {
			return true;
		} 
		if (p_rule_mode == FlexiGameMode.GAME_MODE_AREA_CONTROL && p_stage.can_area_cont) {
			return true;
		} 
		
		return false;
	}




}
