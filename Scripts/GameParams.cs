// The game's GameParams: fixed game values, the round timing of the next match, and the labels of the option entries.
using UnityEngine;

public static class GameParams {

	// a player at or below this height dies from the fall
	public const float FALL_DEATH_HEIGHT = -10f;

	// the round timing the game scene starts with (FlexiGameMode.GetRoundTimeMode: 1 counts down, 2 counts up)
	public static int ROUND_TIME_MODE = 1;
	// seconds of a counted-down round
	public static float MULTI_ROUND_TIME = 200f;

	/// <summary>
	/// True for the map files of the game's own stages, named with or without ".fm".
	/// </summary>
	public static bool is_def_map_file(string p_file_name) {
		if (p_file_name == null) {
			return false;
		}

		string t_name = p_file_name;
		if (t_name.EndsWith(".fm")) {
			t_name = t_name.Substring(0, t_name.Length - 3);
		}

		if (is_stage_file(t_name, new string[] {"test", "ghq"}) ||
			is_stage_file(t_name, GameStage.BASE_STAGES) ||
			is_stage_file(t_name, GameStage.CLLASIC_STAGES)) {
			return true;
		}

		return false;
	}

	private static bool is_stage_file(string p_name, string[] p_stages) {
		foreach (string stage_name in p_stages) {
			GameStage stage = GameStage.GetGameStage(stage_name);
			if (stage != null && stage.fm_file_name == p_name) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Label of the "data_control" values: 0 is the d-pad, 1 the joystick.
	/// </summary>
	public static string get_control_name(int p_control) {
		if (p_control == 1) {
			return "JOYSTICK";
		}

		return "D-PAD";
	}

	/// <summary>
	/// Label of the "data_is_aim_enable" values: 1 shows the aim button always, 0 only with a sniper rifle.
	/// </summary>
	public static string get_aim_button_stat_name(int p_stat) {
		if (p_stat == 1) {
			return "ALWAYS ON";
		}

		return "SNIPER RIFLE ONLY";
	}

	/// <summary>
	/// Colour of a player's color_id (0 to 7; the first player gets 0).
	/// </summary>
	public static Color GetPlayerColor(int p_color_id) {
		switch (p_color_id) {
		case 0:
			return Color.green;
		case 1:
			return Color.blue;
		case 2:
			return Color.red;
		case 3:
			return Color.yellow;
		case 4:
			return Color.cyan;
		case 5:
			return Color.magenta;
		case 6:
			return Color.white;
		case 7:
			return Color.gray;
		}

		return Color.white;
	}
}
