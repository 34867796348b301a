/*
 * Holds the fixed table of game modes as a chain of id checks. Each call builds a new
 * FlexiRuleGameMode, so callers never share an instance. For example, id 3 yields TEAM DEATHMATCH
 * with team play and a score limit of 100.
 */
using UnityEngine;

public static class FlexiRuleGameModeData {
	/// <summary>
	/// Must equal the number of id branches in get_data, because cache_rule_game_modes loops up to
	/// it.
	/// </summary>
	public const int data_length = 6;

	public static FlexiRuleGameMode get_data(int p_id){

		if (p_id == 0) {
			return new FlexiRuleGameMode (
				p_id,
				"COOP",
				false,
				false,
				false,
				false,
				1,
				5,
				4,
				2,
				1,
				200f,
				false,
				0
			);
		} else if (p_id == 1) {
			return new FlexiRuleGameMode (
				p_id,
				"COOP",
				false,
				false,
				false,
				true,
				2,
				5,
				4,
				2,
				1,
				200f,
				false,
				0
			);
		} else if (p_id == 2) {
			return new FlexiRuleGameMode (
				p_id,
				"DEATHMATCH",
				true,
				false,
				false,
				false,
				1,
				8,
				7,
				2,
				1,
				200f,
				false,
				0
			);
		} else if (p_id == 3) {
			return new FlexiRuleGameMode (
				p_id,
				"TEAM DEATHMATCH",
				true,
				true,
				false,
				false,
				1,
				10,
				9,
				2,
				1,
				200f,
				true,
				100
			);
		} else if (p_id == 4) {
			return new FlexiRuleGameMode (
				p_id,
				"GHQ",
				false,
				false,
				false,
				false,
				2,
				5,
				4,
				2,
				1,
				200f,
				false,
				0
			);
		} else if (p_id == 5) {
			return new FlexiRuleGameMode (
				p_id,
				"AREA CONTROL",
				true,
				true,
				true,
				false,
				1,
				10,
				9,
				2,
				1,
				200f,
				true,
				100
			);
		}

		// Any id outside 0 to 5 reaches here, is logged, and yields null.
		Debug.Log("The data did not found : " + p_id);
		return null;
	}
}
