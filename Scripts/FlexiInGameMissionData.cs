/*
 * Maps a mission code to a newly built FlexiInGameMission, making a fresh instance on every call.
 * An unknown code logs a message and returns null, so callers must check the result. When not
 * running as a client, the time and kill goals passed here for assault, survival and defend are
 * overwritten by level-based values.
 */
using UnityEngine;

public static class FlexiInGameMissionData {

	public static FlexiInGameMission get_ingame_mission(string p_name)
	{
		if(p_name == "assault1")
		{
			return new FlexiInGameMission(p_name, "KILL ZOMBIES", FlexiInGameMission.INGAME_MISSION_ASSAULT, 0, 300f, 1, 1000, FlexiInGameMission.OBJECT_TYPE_NONE, -1);
		}
		else if(p_name == "survival1")
		{
			return new FlexiInGameMission(p_name, "SURVIVE", FlexiInGameMission.INGAME_MISSION_SURVIVAL, 0, 30f, 2, 1000, FlexiInGameMission.OBJECT_TYPE_NONE, -1);
		}
		else if(p_name == "defend1")
		{
			return new FlexiInGameMission(p_name, "DEFEND", FlexiInGameMission.INGAME_MISSION_DEFEND, 0, 1000f, 2, 1000, FlexiInGameMission.OBJECT_TYPE_NONE, -1);
		}
		else if(p_name == "boss1")
		{
			return new FlexiInGameMission(p_name, "BOSS", FlexiInGameMission.INGAME_MISSION_DESTROY, 0, 1000f, 1, 1000, FlexiInGameMission.OBJECT_TYPE_BOSS, -1);
		}
		else if(p_name == "ship1")
		{
			return new FlexiInGameMission(p_name, "ENEMY AIRSHIP", FlexiInGameMission.INGAME_MISSION_DESTROY, 0, 1000f, 1, 1000, FlexiInGameMission.OBJECT_TYPE_ENEMY_SHIP, 13);
		}

		Debug.Log("The data did not found : " + p_name);
		return null;
	}
}
