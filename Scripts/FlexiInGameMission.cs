/*
 * Holds one in-game mission and judges its outcome. Instances come from FlexiInGameMissionData by
 * code, and when not running as a client the constructor rescales the goal from the current game
 * level. add_mission_time and enemy_killed advance the counters that check_mission_stat and
 * build_description_text read.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FlexiInGameMission {
	// mission type
	public const int INGAME_MISSION_ASSAULT = 0;
	public const int INGAME_MISSION_DEFEND = 1;
	public const int INGAME_MISSION_SURVIVAL = 2;
	public const int INGAME_MISSION_DESTROY = 3;

	// mission status
	public const int INGAME_MISSION_STAT_PENDING = 0;
	public const int INGAME_MISSION_STAT_SUCCESS = 1;
	public const int INGAME_MISSION_STAT_FAILED = 2;

	// destroy object type
	public const int OBJECT_TYPE_NONE = -1;
	public const int OBJECT_TYPE_BOSS = 0;
	public const int OBJECT_TYPE_ENEMY_SHIP = 1;

	public string mission_cd;
	public string name;
	public int type;
	public int stats;
	/// <summary>
	/// Goal and reward values are ObscuredInt or ObscuredFloat, so the code casts them to int or
	/// float before arithmetic and comparisons.
	/// </summary>
	public ObscuredFloat mission_time;
	public ObscuredInt required_destructions;
	public ObscuredInt reward;

	public int object_type;
	public int object_index;

	public ObscuredInt current_destructions;
	public ObscuredFloat current_passed_time;

	public FlexiInGameMission(string p_mission_cd, string p_name, int p_type, int p_stats, float p_mission_time, int p_required_destructions, int p_reward, int p_object_type, int p_object_index)
	{
		mission_cd = p_mission_cd;
		name = p_name;
		type = p_type;
		stats = p_stats;
		mission_time = p_mission_time;
		required_destructions = p_required_destructions;
		reward = p_reward;

		object_type = p_object_type;
		object_index = p_object_index;

		current_destructions = 0;
		current_passed_time = 0f;

		// Clients skip this step and keep the values passed in. Anywhere else, the level-based
		// values replace them.
		if(!FlexiNetworkManager.is_client())
		{
			set_data_by_game_level(ZombieInfo.get_real_zombie_level(FlexiObjectSpawn.game_level));
		}
	}

	private void set_data_by_game_level(int p_level)
	{
		// assault
		if(type == INGAME_MISSION_ASSAULT)
		{
			// Level 100 gives 5 + 5 = 10 kills. The product is truncated, so level 19 still gives
			// 5.
			required_destructions = 5 + (int)((float)p_level * 0.05f);
		}
		// defend
		else if(type == INGAME_MISSION_DEFEND)
		{
			// Level 100 gives 50 + 20 = 70 seconds. DESTROY missions keep the values they were
			// built with.
			mission_time = 50f + ((float)p_level * 0.2f);
		}
		// survival
		else if(type == INGAME_MISSION_SURVIVAL)
		{
			mission_time = 50f + ((float)p_level * 0.2f);
		}
		// destroy
		else if(type == INGAME_MISSION_DESTROY)
		{

		}
	}

	// return 0:pending 1:success 2:failed
	public int check_mission_stat()
	{
		if(type == INGAME_MISSION_ASSAULT)
		{
			// The time check comes first, so if the time limit and the kill goal are both reached
			// on the same check, the mission fails.
			if((float)current_passed_time >= (float)mission_time)
				return INGAME_MISSION_STAT_FAILED;

			if((int)current_destructions >= (int)required_destructions)
				return INGAME_MISSION_STAT_SUCCESS;

			return INGAME_MISSION_STAT_PENDING;
		}
		else if(type == INGAME_MISSION_DEFEND)
		{
			// Defend and survival missions have no kill goal: reaching the time limit counts as
			// success.
			if((float)current_passed_time >= (float)mission_time)
				return INGAME_MISSION_STAT_SUCCESS;

			return INGAME_MISSION_STAT_PENDING;
		}
		else if(type == INGAME_MISSION_SURVIVAL)
		{
			if((float)current_passed_time >= (float)mission_time)
				return INGAME_MISSION_STAT_SUCCESS;

			return INGAME_MISSION_STAT_PENDING;
		}
		else if(type == INGAME_MISSION_DESTROY)
		{
			if((float)current_passed_time >= (float)mission_time)
				return INGAME_MISSION_STAT_FAILED;

			if((int)current_destructions >= (int)required_destructions)
				return INGAME_MISSION_STAT_SUCCESS;

			return INGAME_MISSION_STAT_PENDING;
		}

		// An unknown type reports pending (0).
		return 0;
	}

	public float add_mission_time(float p_time)
	{
		current_passed_time = (float)current_passed_time + p_time;
		return (float)current_passed_time;
	}

	public string build_description_text()
	{
		if(type == INGAME_MISSION_ASSAULT)
		{
			return string.Format("{0} {1}/{2}", name, current_destructions, required_destructions);
		}
		else if(type == INGAME_MISSION_DEFEND)
		{
			// Shows the remaining time, mission_time minus elapsed time, formatted by
			// FlexiStrUtil.get_count_down_text.
			return string.Format("{0} {1} sec", name, FlexiStrUtil.get_count_down_text((float)mission_time - (float)current_passed_time));
		}
		else if(type == INGAME_MISSION_SURVIVAL)
		{
			return string.Format("{0} {1} sec", name, FlexiStrUtil.get_count_down_text((float)mission_time - (float)current_passed_time));
		}
		else if(type == INGAME_MISSION_DESTROY)
		{
			return string.Format("{0} {1}/{2}", name, current_destructions, required_destructions);
		}

		return "UNKNOWN";
	}

	public bool enemy_killed(int p_destroy_point, ZombieInfo p_zombie_info)
	{
		if(type == INGAME_MISSION_ASSAULT)
		{
			// Assault adds the given points, so one kill can count for more than one. The return
			// value tells whether progress changed.
			current_destructions = (int)current_destructions + p_destroy_point;

			return true;
		}
		// destroy mission
		else if(type == INGAME_MISSION_DESTROY)
		{
			// Destroy missions count only enemies for which is_destroy_target_enemy returns true,
			// one per kill regardless of p_destroy_point.
			if(p_zombie_info.is_destroy_target_enemy())
			{
				current_destructions = (int)current_destructions + 1;
				return true;
			}else{
				return false;
			}
		}

		return false;
	}

	public string get_mission_type_text()
	{
		return get_mission_type_text(type);
	}

	public static FlexiInGameMission get_ingame_mission(string p_mission_cd)
	{
		return FlexiInGameMissionData.get_ingame_mission(p_mission_cd);
	}

	public static string get_mission_type_text(int p_mission_type)
	{
		if(p_mission_type == INGAME_MISSION_ASSAULT)
		{
			return "ASSAULT";
		}
		else if(p_mission_type == INGAME_MISSION_DEFEND)
		{
			return "DEFEND";
		}
		else if(p_mission_type == INGAME_MISSION_SURVIVAL)
		{
			return "SURVIVAL";
		}
		else if(p_mission_type == INGAME_MISSION_DESTROY)
		{
			return "DESTROY";
		}

		return "UNKNOWN";
	}
}
