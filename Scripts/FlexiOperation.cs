/*
 * Describes an operation, meaning a sequence of missions, and hands out one mission per step
 * index. The sequence can be a fixed list played once, a fixed list cycled to a set length, random
 * draws to a set length, or endless random draws. Instances come from the hard-coded table in
 * get_operation, from get_operation_with_level with a level-scaled length, or from the active
 * stage through get_current_operation. Callers walk an index up from 0, asking get_mission for
 * each step and has_next_mission or is_operation_over when to stop. get_mission_length sets the
 * end for every type except the infinite one, which never ends.
 */
using UnityEngine;

public class FlexiOperation {
    // static
    public const int OPE_TYPE_NONE 					= -1;
    /// <summary>
    /// These are the values stored in type; get_mission returns null and get_operation_type_text
    /// returns "unknown" for anything else, OPE_TYPE_NONE included.
    /// </summary>
    public const int OPE_TYPE_FIXED 				= 0; // 固定隊列
    public const int OPE_TYPE_FIXED_LOOP 			= 1; // 固定隊列ループ
	public const int OPE_TYPE_RANDOM_FIXED_LENGTH 	= 2; // ランダム隊列：指定長 
    public const int OPE_TYPE_RANDOM_INFINITY 		= 3; // ランダム隊列：無限

	// properties
	public string 	operation_cd;
    public string 	name;
    public int 		type;
    /// <summary>
    /// Every entry in the get_operation table passes 0 here.
    /// </summary>
    public int 		stats;
    /// <summary>
    /// Mission codes, each resolved through FlexiInGameMission.get_ingame_mission; duplicates are
    /// allowed, and for the random types each entry is a separate candidate for the draw.
    /// </summary>
    public string[] missions;

	// only for fixed length operations
    public int 		fixed_mission_length;
	/// <summary>
	/// When true in RANDOM_FIXED_LENGTH, the final step always plays the last missions entry, and
	/// the draws for earlier steps use an upper bound one lower.
	/// </summary>
	public bool 	fixed_last_mission;
    
	// method
    public FlexiOperation (string p_cd, string p_name, int p_type, int p_stats, string[] p_missions, int p_fixed_mission_length, bool p_fixed_last_mission) {
        operation_cd 			= p_cd;
        name 					= p_name; 
        type 					= p_type;
        stats 					= p_stats;
        missions 				= p_missions;
		fixed_mission_length 	= p_fixed_mission_length;
		fixed_last_mission 		= p_fixed_last_mission;
    }

	/// <summary>
	/// Replaces fixed_mission_length with 3 plus one per 20 levels, rounded down: level 30 gives 30
	/// × 0.05 = 1.5, floored to 1, so 4 missions, while levels 0 to 19 give 3.
	/// </summary>
	private void set_data_by_game_level (int p_level) {
		this.fixed_mission_length = 3 + ((int) Mathf.Floor (p_level * 0.05f));
	}

    /// <summary>
    /// Each type takes its own route below, and a type outside the four constants gets null.
    /// </summary>
    public FlexiInGameMission get_mission (int p_index) {
		if (this.type == OPE_TYPE_FIXED) {
			// Indexes directly, so p_index must stay below missions.Length; has_next_mission keeps
			// it there, since this type's length is missions.Length.
			return FlexiInGameMission.get_ingame_mission (this.missions[p_index]);
        }
		else if (this.type == OPE_TYPE_FIXED_LOOP) {
			// Wraps around the list: in ope2 (four missions, length 3), indexes 0, 1 and 2 give
			// test1, survival1 and test3; a longer length would go on to test4 and then test1
			// again.
			return FlexiInGameMission.get_ingame_mission (this.missions[p_index % this.missions.Length]);
        }
		else if (this.type == OPE_TYPE_RANDOM_FIXED_LENGTH) {
			if (this.fixed_last_mission) {
				// The final step, index fixed_mission_length − 1 (4 for a length of 5), always
				// takes the last entry; in ope3 that is boss1.
				if (p_index == this.fixed_mission_length - 1) {
					return FlexiInGameMission.get_ingame_mission (this.missions[this.missions.Length - 1]);
				}
				else {
					// Other steps draw with an upper bound of missions.Length − 2, one below the
					// bound used when no last mission is reserved.
					return FlexiInGameMission.get_ingame_mission (this.missions[FlexiMathUtil.get_random (0, this.missions.Length - 2)]);
				}
			}
			else {
				return FlexiInGameMission.get_ingame_mission (this.missions[FlexiMathUtil.get_random (0, this.missions.Length - 1)]);
			}
        }
		else if (this.type == OPE_TYPE_RANDOM_INFINITY) {
			// Same draw as the unreserved random-fixed case, and no length ever bounds the index
			// here.
			return FlexiInGameMission.get_ingame_mission (this.missions[FlexiMathUtil.get_random (0, this.missions.Length - 1)]);
        }
        return null;
    }

    /// <summary>
    /// FIXED, RANDOM_INFINITY and unknown types report the size of missions; for the infinite type
    /// that is only a list size, not an end.
    /// </summary>
    public int get_mission_length () {
        if (this.type == OPE_TYPE_FIXED_LOOP || this.type == OPE_TYPE_RANDOM_FIXED_LENGTH) {
            return this.fixed_mission_length;
        } else {
            return this.missions.Length;
        }
    }

    public string get_mission_length_text () {
        return FlexiOperation.get_mission_length_text (this.type, this.get_mission_length ());
    }

    /// <summary>
    /// Infinite operations show "-"; any other type shows the length as a decimal string, e.g. 5
    /// gives "5".
    /// </summary>
    public static string get_mission_length_text (int p_type, int p_length) {
        if (FlexiOperation.is_infinity (p_type)) {
            return "-";
        }
        else {
            return "" + p_length;
        }
    }
        
    public bool is_infinity () {
        return FlexiOperation.is_infinity (this.type);
    }

    public static bool is_infinity (int p_type) {
        if (p_type == OPE_TYPE_RANDOM_INFINITY) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// True once p_mission_index reaches the length: with a length of 5, index 4 is not over and
    /// index 5 is; the infinite type is never over.
    /// </summary>
    public bool is_operation_over (int p_mission_index) {
        if (this.is_infinity ()) {
            return false;
        }
        else {
            if (p_mission_index >= get_mission_length ()) {
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// The exact inverse of is_operation_over for every type: index 4 of 5 has a next mission,
    /// index 5 does not, and the infinite type always has one.
    /// </summary>
    public bool has_next_mission (int p_mission_index) {
        if (this.is_infinity ()) {
            return true;
        }
        else {
            if (p_mission_index < get_mission_length ()) {
                return true;
            }
            else {
                return false;
            }
        }
    }

    public string get_operation_type_text () {
        if (this.type == OPE_TYPE_FIXED) {
            return "OPE_TYPE_FIXED";
        }
        else if (this.type == OPE_TYPE_FIXED_LOOP) {
            return "OPE_TYPE_FIXED_LOOP";
        }
        else if (this.type == OPE_TYPE_RANDOM_FIXED_LENGTH) {
            return "OPE_TYPE_RANDOM_FIXED_LENGTH";
        }
        else if (this.type == OPE_TYPE_RANDOM_INFINITY) {
            return "OPE_TYPE_RANDOM_INFINITY";
        }
        else {
            return "unknown";
        }
    }

    /// <summary>
    /// Builds a new instance on every call, so a change to one result, such as
    /// set_data_by_game_level, never reaches later lookups; an unmatched code returns null.
    /// </summary>
    public static FlexiOperation get_operation (string p_cd) {
        if (p_cd == "ope1") {
			return new FlexiOperation (p_cd, "TEST OPERATION 1", FlexiOperation.OPE_TYPE_FIXED      , 0, new string[] { "assault1", "survival1", "test3", "test4"}, 0, false);
		}
		else if (p_cd == "ope2") {
			return new FlexiOperation (p_cd, "TEST OPERATION 2", FlexiOperation.OPE_TYPE_FIXED_LOOP , 0, new string[] { "test1", "survival1", "test3", "test4"}, 3, false);
		}
		else if (p_cd == "ope3") {
			// Random-fixed with the last mission reserved, so step 5 of 5 is always boss1.
			return new FlexiOperation (p_cd, "TEST OPERATION 3", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "ship1", "boss1"}, 5, true);
		}
		else if (p_cd == "ope4") {
			return new FlexiOperation (p_cd, "TEST OPERATION 4", FlexiOperation.OPE_TYPE_RANDOM_INFINITY , 0, new string[] { "test1", "survival1", "test3", "test4"}, 0, false);
		}
		else if (p_cd == "nodef_inf") {
			// The length of 5 has no effect here, because infinite operations never read
			// fixed_mission_length.
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_INFINITY , 0, new string[] { "assault1", "assault1", "survival1", "ship1", "boss1"}, 5, false);
		}
		else if (p_cd == "def_inf") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_INFINITY , 0, new string[] { "assault1", "assault1", "survival1", "defend1", "ship1", "boss1"}, 5, false);
		}
		else if (p_cd == "def_noship_inf") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_INFINITY , 0, new string[] { "assault1", "assault1", "survival1", "defend1", "boss1"}, 5, false);
		}
		else if (p_cd == "nodef1") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1"}, 5, false);
		}
		else if (p_cd == "nodef2") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1"}, 5, false);
		}
		else if (p_cd == "nodef3") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1", "ship1"}, 5, false);
		}
		else if (p_cd == "nodef1_boss") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "boss1"}, 5, true);
		}
		else if (p_cd == "nodef2_boss") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1", "boss1"}, 5, true);
		}
		else if (p_cd == "nodef3_boss") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1", "ship1", "boss1"}, 5, true);
		}
		else if (p_cd == "nodef1_ship") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "ship1"}, 5, true);
		}
		else if (p_cd == "nodef2_ship") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1", "ship1"}, 5, true);
		}
		else if (p_cd == "nodef3_ship") {
			return new FlexiOperation (p_cd, "NO DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "assault1", "survival1", "survival1", "boss1", "ship1", "ship1"}, 5, true);
		}
		else if (p_cd == "def1") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "defend1"}, 5, false);
		}
		else if (p_cd == "def2") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1"}, 5, false);
		}
		else if (p_cd == "def3") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1", "ship1"}, 5, false);
		}
		else if (p_cd == "def1_boss") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "defend1", "boss1"}, 5, true);
		}
		else if (p_cd == "def2_boss") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1", "boss1"}, 5, true);
		}
		else if (p_cd == "def3_boss") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1", "ship1", "boss1"}, 5, true);
		}
		else if (p_cd == "def1_ship") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "survival1", "defend1", "ship1"}, 5, true);
		}
		else if (p_cd == "def2_ship") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1", "ship1"}, 5, true);
		}
		else if (p_cd == "def3_ship") {
			return new FlexiOperation (p_cd, "DEFENCE", FlexiOperation.OPE_TYPE_RANDOM_FIXED_LENGTH , 0, new string[] { "assault1", "assault1", "assault1", "survival1", "defend1", "defend1", "boss1", "ship1", "ship1"}, 5, true);
		}
        return null;
    }

	/// <summary>
	/// p_cd must be a code get_operation knows; otherwise ope is null and the next call throws. The
	/// level then overrides the table's fixed_mission_length.
	/// </summary>
	public static FlexiOperation get_operation_with_level (string p_cd, int p_level) {
		FlexiOperation ope = FlexiOperation.get_operation (p_cd);
		ope.set_data_by_game_level (p_level);
		return ope;
	}

    /// <summary>
    /// Reads the active stage from FmStatSharp; when its stage level is set, that level's operation
    /// code wins over the stage's own. No level is applied here, so the table length is used as it
    /// stands.
    /// </summary>
    public static FlexiOperation get_current_operation () {
        if (FmStatSharp.current_game_stage.current_game_stage_level != null) {
            return FlexiOperation.get_operation (FmStatSharp.current_game_stage.current_game_stage_level.operation_cd);
        }
        else {
            return FlexiOperation.get_operation (FmStatSharp.current_game_stage.operation_cd);
        }
    }
}
