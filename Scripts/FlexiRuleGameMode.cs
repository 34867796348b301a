/*
 * Describes one game mode's rules: whether it is PvP, team-based, control-point or challenge, its
 * player counts, round time and optional team score limit. modes is a static table that stays null
 * until cache_rule_game_modes fills it from FlexiRuleGameModeData. get_data passes each index
 * through as id, so modes[i].id equals i.
 */
using UnityEngine;

public class FlexiRuleGameMode {
	public static FlexiRuleGameMode[] modes;

	public int id;
	public string multi_mode_name;
	public bool is_pvp_mode;
	public bool is_team_base_pvp_mode;
	public bool is_control_point_pvp_mode;
	public bool is_challenge_mode;
	public int round_time_mode;
	public int setting_game_mode_in_custom;
	public int setting_game_mode_in_noncustom;
	public int pvp_minimum_player_count;
	public int pvp_rewait_player_count;

	public float round_time;

	public bool is_team_score_limit;
	public int team_score_limit;

	public FlexiRuleGameMode(
		int p_id,
		string p_multi_mode_name,
		bool p_is_pvp_mode,
		bool p_is_team_base_pvp_mode,
		bool p_is_control_point_pvp_mode,
		bool p_is_challenge_mode,
		int p_round_time_mode,
		int p_setting_game_mode_in_custom,
		int p_setting_game_mode_in_noncustom,
		int p_pvp_minimum_player_count,
		int p_pvp_rewait_player_count,
		float p_round_time,
		bool p_is_team_score_limit,
		int p_team_score_limit){

		id = p_id;
		multi_mode_name = p_multi_mode_name;
		is_pvp_mode = p_is_pvp_mode;
		is_team_base_pvp_mode = p_is_team_base_pvp_mode;
		is_control_point_pvp_mode = p_is_control_point_pvp_mode;
		is_challenge_mode = p_is_challenge_mode;
		round_time_mode = p_round_time_mode;
		setting_game_mode_in_custom = p_setting_game_mode_in_custom;
		setting_game_mode_in_noncustom = p_setting_game_mode_in_noncustom;
		pvp_minimum_player_count = p_pvp_minimum_player_count;
		pvp_rewait_player_count = p_pvp_rewait_player_count;
		round_time = p_round_time;
		is_team_score_limit = p_is_team_score_limit;
		team_score_limit = p_team_score_limit;
	}

	public static void cache_rule_game_modes(){
		// The array size comes from data_length, so each index from 0 up to data_length minus 1
		// must have a matching branch in get_data. Otherwise that slot holds null.
		modes = new FlexiRuleGameMode[FlexiRuleGameModeData.data_length];
		for (int i = 0; i < modes.Length; i++) {
			modes [i] = FlexiRuleGameModeData.get_data (i);
		}
	}
}
