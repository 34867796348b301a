// The game's GameStageLevel: one level of a stage on the world map (GameStageLevelData), with its saved lock state.
using UnityEngine;

public class GameStageLevel {

	// saved state besides FlexiMapLocation.AREA_STAT_LOCKED (1) and AREA_STAT_UNLOCKED (2)
	public const int LEVEL_STAT_CLEARED = 3;

	private string stage_name;
	private string description;

	public int level;
	// the operation (FlexiOperation) this level plays
	public string operation_cd;
	// gems for the first clear, and for each clear after it
	public int init_reward_gems;
	public int normal_reward_gems;
	// the map hour 0 - 23
	public int bg_hour;
	// FlexiMapLocation.AREA_STAT_LOCKED, AREA_STAT_UNLOCKED, or 3 once cleared; read from the saved data
	public int level_stat;

	/// <summary>
	/// p_description replaces the text get_description_text builds from the operation; null keeps it.
	/// </summary>
	public GameStageLevel(string p_stage_name, int p_level, string p_operation_cd, string p_description,
			int p_init_reward_gems, int p_normal_reward_gems, int p_bg_hour) {
		stage_name = p_stage_name;
		level = p_level;
		operation_cd = p_operation_cd;
		description = p_description;
		init_reward_gems = p_init_reward_gems;
		normal_reward_gems = p_normal_reward_gems;
		bg_hour = p_bg_hour;

		level_stat = FlexiDataManager.road_int(GetLevelStatKey(), FlexiMapLocation.AREA_STAT_LOCKED);
	}

	/// <summary>
	/// Each level of each stage has its own saved key, e.g. "base_TOWN#28#lvl".
	/// </summary>
	private string GetLevelStatKey() {
		return stage_name + "#" + level.ToString() + "#lvl";
	}

	/// <summary>
	/// Writes the state and saves it.
	/// </summary>
	public void StoreLevelStat(int p_stat) {
		FlexiDataManager.write_data(GetLevelStatKey(), p_stat);
		FlexiDataManager.exec_save_data();

		level_stat = p_stat;
	}

	public bool is_already_cleared() {
		return level_stat == LEVEL_STAT_CLEARED;
	}

	public string GetStatText() {
		if (level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			return "LOCKED";
		}
		if (level_stat == LEVEL_STAT_CLEARED) {
			return "CLEARED";
		}

		return "UNLOCKED";
	}

	public Color GetStatColor() {
		if (level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			return Color.gray;
		}
		if (level_stat == LEVEL_STAT_CLEARED) {
			return Color.green;
		}

		return Color.yellow;
	}

	/// <summary>
	/// The map's lock icons: common_icons 0 (locked) and 1 (open).
	/// </summary>
	public Sprite GetStatIcon() {
		if (level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			return flexi_prefab_manager.SP.common_icons[0];
		}

		return flexi_prefab_manager.SP.common_icons[1];
	}

	public Color GetBgColor() {
		if (level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			return new Color(0.4f, 0.4f, 0.4f);
		}

		return Color.white;
	}

	public Color GetTitleTextColor() {
		if (level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			return new Color(0.8f, 0.8f, 0.8f);
		}

		return Color.black;
	}

	/// <summary>
	/// The operation's name, its mission count at this level and the rewards. The operation must
	/// exist (FlexiMapDescriptionUI checks it first).
	/// </summary>
	public string get_description_text() {
		if (description != null) {
			return description;
		}

		FlexiOperation ope = FlexiOperation.get_operation_with_level(operation_cd, level);
		return string.Format("{0}\nMISSIONS : {1}\nFIRST CLEAR : {2}G\nREWARD : {3}G",
			ope.name, ope.fixed_mission_length, init_reward_gems, normal_reward_gems);
	}
}
