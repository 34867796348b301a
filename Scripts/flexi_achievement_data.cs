/*
 * Maps achievement names to newly built flexi_achievement objects and keeps the full list of those
 * names. get_achievement compares the given name against one branch after another and builds the
 * first match from hard-coded arguments. If nothing matches, it logs the name and returns null.
 * ac_list holds the same names in the same group order as the branches, so walking ac_list and
 * passing each element to get_achievement gives a non-null entry for every name. The class keeps
 * no other state; the only shared data are the five type constants and the public ac_list array.
 */
using UnityEngine;

public static class flexi_achievement_data{

	// Achievement types, as the catalogue's entries give them.
	public const int IK_KILL_COUNTER_TYPE = 1;
	/// <summary>
	/// Used by every wpNNN entry. Each of these has the key weapon_kills_, and its eighth argument
	/// repeats the weapon number from the name.
	/// </summary>
	public const int IK_WEAPON_LOAD_COUNTER_TYPE = 2;
	/// <summary>
	/// Used only by the rank_ entries, which all share the key data_player_rank.
	/// </summary>
	public const int IK_RANK_TYPE = 3;
	/// <summary>
	/// Used by the dship and bossz entries. They all share the zkills_ key and differ in their
	/// title, text, sixth and eighth arguments.
	/// </summary>
	public const int IK_WEAPON_ZKILL_COUNTER_TYPE = 4;
	/// <summary>
	/// Used only by wclct_0.
	/// </summary>
	public const int IK_WEAPON_COLLECT_TYPE = 5;

	/// <summary>
	/// The given name is checked against each branch from top to bottom with ordinal,
	/// case-sensitive string equality, and the first match returns. Names such as Rank_1, or rank_1
	/// with a trailing space, find nothing. A null name matches no branch and reaches the log line,
	/// where string concatenation treats null as empty. An unknown name costs 161 comparisons
	/// before null comes back. Every call builds a new object, so changing one result does not
	/// affect later lookups of the same name. In each branch the first argument is the name itself,
	/// the ninth is the number after the underscore and the tenth is the text before it.
	/// </summary>
	public static flexi_achievement get_achievement(string item_name)
	{
		// Rank ladder of fourteen tiers with type 3. The fourth argument climbs by 10 per tier up
		// to 100 at rank_10. The sixth climbs by 5000 per tier up to 50000 at the same tier; for
		// example rank_4 gets 4 × 10 = 40 and 4 × 5000 = 20000. The text carries a {0}
		// placeholder, and the ninth argument runs 1 to 14.
		if(item_name == "rank_1") {return new flexi_achievement(item_name, "Ranker", 3, 10, "Reach rank {0}", 5000 , "data_player_rank", 0, 1, "rank");}
		if(item_name == "rank_2") {return new flexi_achievement(item_name, "Ranker", 3, 20, "Reach rank {0}", 10000 , "data_player_rank", 0, 2, "rank");}
		if(item_name == "rank_3") {return new flexi_achievement(item_name, "Ranker", 3, 30, "Reach rank {0}", 15000 , "data_player_rank", 0, 3, "rank");}
		if(item_name == "rank_4") {return new flexi_achievement(item_name, "Ranker", 3, 40, "Reach rank {0}", 20000 , "data_player_rank", 0, 4, "rank");}
		if(item_name == "rank_5") {return new flexi_achievement(item_name, "Ranker", 3, 50, "Reach rank {0}", 25000 , "data_player_rank", 0, 5, "rank");}
		if(item_name == "rank_6") {return new flexi_achievement(item_name, "Ranker", 3, 60, "Reach rank {0}", 30000 , "data_player_rank", 0, 6, "rank");}
		if(item_name == "rank_7") {return new flexi_achievement(item_name, "Ranker", 3, 70, "Reach rank {0}", 35000 , "data_player_rank", 0, 7, "rank");}
		if(item_name == "rank_8") {return new flexi_achievement(item_name, "Ranker", 3, 80, "Reach rank {0}", 40000 , "data_player_rank", 0, 8, "rank");}
		if(item_name == "rank_9") {return new flexi_achievement(item_name, "Ranker", 3, 90, "Reach rank {0}", 45000 , "data_player_rank", 0, 9, "rank");}
		if(item_name == "rank_10") {return new flexi_achievement(item_name, "Ranker", 3, 100, "Reach rank {0}", 50000 , "data_player_rank", 0, 10, "rank");}
		// From rank_11 on, the fourth argument steps by 100 instead of 10 (200, 300, 400, 500).
		// The sixth stays at 50000, so tiers 10 to 14 all share that sixth value.
		if(item_name == "rank_11") {return new flexi_achievement(item_name, "Ranker", 3, 200, "Reach rank {0}", 50000 , "data_player_rank", 0, 11, "rank");}
		if(item_name == "rank_12") {return new flexi_achievement(item_name, "Ranker", 3, 300, "Reach rank {0}", 50000 , "data_player_rank", 0, 12, "rank");}
		if(item_name == "rank_13") {return new flexi_achievement(item_name, "Ranker", 3, 400, "Reach rank {0}", 50000 , "data_player_rank", 0, 13, "rank");}
		if(item_name == "rank_14") {return new flexi_achievement(item_name, "Ranker", 3, 500, "Reach rank {0}", 50000 , "data_player_rank", 0, 14, "rank");}
		
		// Total zombie ladder, using type 1 with the key data_total_zombies. For tiers 1 to 5 the
		// sixth argument is 1500 times the tier; for example totalz_3 gets 3 × 1500 = 4500. The
		// fourth argument grows unevenly over those tiers: 1000, 2500, 4000, 6000, 8500.
		if(item_name == "totalz_1") {return new flexi_achievement(item_name, "Total Zombies", 1, 1000, "Kill {0} zombies", 1500 , "data_total_zombies", 0, 1, "totalz");}
		if(item_name == "totalz_2") {return new flexi_achievement(item_name, "Total Zombies", 1, 2500, "Kill {0} zombies", 3000 , "data_total_zombies", 0, 2, "totalz");}
		if(item_name == "totalz_3") {return new flexi_achievement(item_name, "Total Zombies", 1, 4000, "Kill {0} zombies", 4500 , "data_total_zombies", 0, 3, "totalz");}
		if(item_name == "totalz_4") {return new flexi_achievement(item_name, "Total Zombies", 1, 6000, "Kill {0} zombies", 6000 , "data_total_zombies", 0, 4, "totalz");}
		if(item_name == "totalz_5") {return new flexi_achievement(item_name, "Total Zombies", 1, 8500, "Kill {0} zombies", 7500 , "data_total_zombies", 0, 5, "totalz");}
		if(item_name == "totalz_5") {return new flexi_achievement(item_name, "Total Zombies", 1, 10000, "Kill {0} zombies", 9000 , "data_total_zombies", 0, 5, "totalz");}
		// From totalz_6 the fourth argument jumps to 20000 and rises by 10000 per tier to 50000 at
		// totalz_9. The sixth argument stays fixed at 10000 for all four of these tiers.
		if(item_name == "totalz_6") {return new flexi_achievement(item_name, "Total Zombies", 1, 20000, "Kill {0} zombies", 10000 , "data_total_zombies", 0, 6, "totalz");}
		if(item_name == "totalz_7") {return new flexi_achievement(item_name, "Total Zombies", 1, 30000, "Kill {0} zombies", 10000 , "data_total_zombies", 0, 7, "totalz");}
		if(item_name == "totalz_8") {return new flexi_achievement(item_name, "Total Zombies", 1, 40000, "Kill {0} zombies", 10000 , "data_total_zombies", 0, 8, "totalz");}
		if(item_name == "totalz_9") {return new flexi_achievement(item_name, "Total Zombies", 1, 50000, "Kill {0} zombies", 10000 , "data_total_zombies", 0, 9, "totalz");}
		

		// PVP kill ladder. It has the same type 1 and the same sixth-argument values as the totalz
		// ladder, but its key is pvp_kills. On each matching line its fourth argument is one tenth
		// of the totalz one: 1000 there gives 100 here, and 8500 gives 850. Only the key, title,
		// text, fourth and tenth arguments tell the two ladders apart.
		if(item_name == "pvpk_1") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 100, "Kill {0} in PVP", 1500 , "pvp_kills", 0, 1, "pvpk");}
		if(item_name == "pvpk_2") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 250, "Kill {0} in PVP", 3000 , "pvp_kills", 0, 2, "pvpk");}
		if(item_name == "pvpk_3") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 400, "Kill {0} in PVP", 4500 , "pvp_kills", 0, 3, "pvpk");}
		if(item_name == "pvpk_4") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 600, "Kill {0} in PVP", 6000 , "pvp_kills", 0, 4, "pvpk");}
		if(item_name == "pvpk_5") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 850, "Kill {0} in PVP", 7500 , "pvp_kills", 0, 5, "pvpk");}
		if(item_name == "pvpk_5") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 1000, "Kill {0} in PVP", 9000 , "pvp_kills", 0, 5, "pvpk");}
		// As with totalz, tiers 6 to 9 step the fourth argument by a fixed amount, here 1000
		// (2000, 3000, 4000, 5000), and hold the sixth at 10000.
		if(item_name == "pvpk_6") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 2000, "Kill {0} in PVP", 10000 , "pvp_kills", 0, 6, "pvpk");}
		if(item_name == "pvpk_7") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 3000, "Kill {0} in PVP", 10000 , "pvp_kills", 0, 7, "pvpk");}
		if(item_name == "pvpk_8") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 4000, "Kill {0} in PVP", 10000 , "pvp_kills", 0, 8, "pvpk");}
		if(item_name == "pvpk_9") {return new flexi_achievement(item_name, "Total PVP Kills", 1, 5000, "Kill {0} in PVP", 10000 , "pvp_kills", 0, 9, "pvpk");}

		// Single-tier entries, so the name suffix and the ninth argument are 0 rather than 1.
		// These use type 4 and the key zkills_, which ends in an underscore like weapon_kills_.
		// Across the whole method, the eighth argument is nonzero only for the entries whose key
		// ends in an underscore. Here the fourth argument is 1, and the sixth is 1500, 2500 and
		// 5000 across the three dship entries.
		if(item_name == "dship1_0") {return new flexi_achievement(item_name, "Airship Destroyer 1", 4, 1, "Destroy {0}", 1500 , "zkills_", 13, 0, "dship1");}
		if(item_name == "dship2_0") {return new flexi_achievement(item_name, "Airship Destroyer 2", 4, 1, "Destroy {0}", 2500 , "zkills_", 17, 0, "dship2");}
		if(item_name == "dship3_0") {return new flexi_achievement(item_name, "Airship Destroyer 3", 4, 1, "Destroy {0}", 5000 , "zkills_", 18, 0, "dship3");}

		// Boss entries follow the dship pattern: type 4, key zkills_, fourth argument 1 and sixth
		// argument 1500, 2500, 5000. Only the title, text and eighth argument differ, and here the
		// eighth values are 15, 12 and 14.
		if(item_name == "bossz1_0") {return new flexi_achievement(item_name, "Boss Hunter 1", 4, 1, "Kill {0}", 1500 , "zkills_", 15, 0, "bossz1");}
		if(item_name == "bossz2_0") {return new flexi_achievement(item_name, "Boss Hunter 2", 4, 1, "Kill {0}", 2500 , "zkills_", 12, 0, "bossz2");}
		if(item_name == "bossz3_0") {return new flexi_achievement(item_name, "Boss Hunter 3", 4, 1, "Kill {0}", 5000 , "zkills_", 14, 0, "bossz3");}

		// The only type 5 entry. It is also the only one whose key argument is the four-letter
		// text "null" rather than a null reference. Its eighth and ninth arguments are both 0, and
		// its text has a {0} placeholder with a fourth argument of 20.
		if(item_name == "wclct_0") {return new flexi_achievement(item_name, "Weapon Collector", 5, 20, "Collect {0} Weapons", 5000 , "null", 0, 0, "wclct");}
		
		// Weapon ladders: each weapon number gets five tiers with identical numbers. The fourth
		// argument runs 100, 400, 1000, 2000, 4000, and the sixth is 1500 times the tier; for
		// example wp100_4 gets 2000 and 4 × 1500 = 6000. Every weapon entry has the title "master"
		// and the text "Kill" with no {0} placeholder, unlike the other groups. The eighth
		// argument repeats the weapon number from the name, and the tenth is the prefix, such as
		// wp100.
		if(item_name == "wp100_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 100, 1, "wp100");}
		if(item_name == "wp100_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 100, 2, "wp100");}
		if(item_name == "wp100_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 100, 3, "wp100");}
		if(item_name == "wp100_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 100, 4, "wp100");}
		if(item_name == "wp100_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 100, 5, "wp100");}

		// Identical to the wp100 ladder except for the weapon number, which appears in the name,
		// the eighth argument and the tenth argument. A new weapon ladder needs the same three
		// changes across all five tiers, plus five matching names in ac_list.
		if(item_name == "wp101_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 101, 1, "wp101");}
		if(item_name == "wp101_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 101, 2, "wp101");}
		if(item_name == "wp101_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 101, 3, "wp101");}
		if(item_name == "wp101_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 101, 4, "wp101");}
		if(item_name == "wp101_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 101, 5, "wp101");}

		if(item_name == "wp102_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 102, 1, "wp102");}
		if(item_name == "wp102_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 102, 2, "wp102");}
		if(item_name == "wp102_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 102, 3, "wp102");}
		if(item_name == "wp102_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 102, 4, "wp102");}
		if(item_name == "wp102_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 102, 5, "wp102");}

		if(item_name == "wp107_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 107, 1, "wp107");}
		if(item_name == "wp107_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 107, 2, "wp107");}
		if(item_name == "wp107_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 107, 3, "wp107");}
		if(item_name == "wp107_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 107, 4, "wp107");}
		if(item_name == "wp107_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 107, 5, "wp107");}

		if(item_name == "wp108_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 108, 1, "wp108");}
		if(item_name == "wp108_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 108, 2, "wp108");}
		if(item_name == "wp108_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 108, 3, "wp108");}
		if(item_name == "wp108_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 108, 4, "wp108");}
		if(item_name == "wp108_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 108, 5, "wp108");}

		// Weapon groups do not follow numeric order: 108 is followed by 105, then 109, 106 and
		// 103. Each weapon name appears in one branch only, so lookup results do not depend on
		// this order. ac_list lists the groups in the same sequence.
		if(item_name == "wp105_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 105, 1, "wp105");}
		if(item_name == "wp105_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 105, 2, "wp105");}
		if(item_name == "wp105_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 105, 3, "wp105");}
		if(item_name == "wp105_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 105, 4, "wp105");}
		if(item_name == "wp105_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 105, 5, "wp105");}
		
		if(item_name == "wp109_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 109, 1, "wp109");}
		if(item_name == "wp109_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 109, 2, "wp109");}
		if(item_name == "wp109_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 109, 3, "wp109");}
		if(item_name == "wp109_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 109, 4, "wp109");}
		if(item_name == "wp109_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 109, 5, "wp109");}
		
		// Same five-tier pattern for weapon 106. Only the name, the eighth argument and the tenth
		// argument change from the other weapon groups.
		if(item_name == "wp106_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 106, 1, "wp106");}
		if(item_name == "wp106_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 106, 2, "wp106");}
		if(item_name == "wp106_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 106, 3, "wp106");}
		if(item_name == "wp106_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 106, 4, "wp106");}
		if(item_name == "wp106_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 106, 5, "wp106");}

		if(item_name == "wp103_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 103, 1, "wp103");}
		if(item_name == "wp103_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 103, 2, "wp103");}
		if(item_name == "wp103_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 103, 3, "wp103");}
		if(item_name == "wp103_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 103, 4, "wp103");}
		if(item_name == "wp103_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 103, 5, "wp103");}

		if(item_name == "wp111_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 111, 1, "wp111");}
		if(item_name == "wp111_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 111, 2, "wp111");}
		if(item_name == "wp111_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 111, 3, "wp111");}
		if(item_name == "wp111_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 111, 4, "wp111");}
		if(item_name == "wp111_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 111, 5, "wp111");}

		// Weapon numbers jump from 111 to 148 here. The method accepts any number and never checks
		// that the number in the name equals the eighth argument, so the two must be kept equal by
		// hand.
		if(item_name == "wp148_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 148, 1, "wp148");}
		if(item_name == "wp148_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 148, 2, "wp148");}
		if(item_name == "wp148_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 148, 3, "wp148");}
		if(item_name == "wp148_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 148, 4, "wp148");}
		if(item_name == "wp148_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 148, 5, "wp148");}

		if(item_name == "wp149_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 149, 1, "wp149");}
		if(item_name == "wp149_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 149, 2, "wp149");}
		if(item_name == "wp149_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 149, 3, "wp149");}
		if(item_name == "wp149_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 149, 4, "wp149");}
		if(item_name == "wp149_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 149, 5, "wp149");}

		if(item_name == "wp118_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 118, 1, "wp118");}
		if(item_name == "wp118_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 118, 2, "wp118");}
		if(item_name == "wp118_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 118, 3, "wp118");}
		if(item_name == "wp118_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 118, 4, "wp118");}
		if(item_name == "wp118_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 118, 5, "wp118");}

		if(item_name == "wp150_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 150, 1, "wp150");}
		if(item_name == "wp150_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 150, 2, "wp150");}
		if(item_name == "wp150_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 150, 3, "wp150");}
		if(item_name == "wp150_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 150, 4, "wp150");}
		if(item_name == "wp150_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 150, 5, "wp150");}

		// After 150, the 15x weapons appear in descending order: 154, 153, 152, 151. As elsewhere,
		// this order has no effect on what a lookup returns.
		if(item_name == "wp154_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 154, 1, "wp154");}
		if(item_name == "wp154_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 154, 2, "wp154");}
		if(item_name == "wp154_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 154, 3, "wp154");}
		if(item_name == "wp154_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 154, 4, "wp154");}
		if(item_name == "wp154_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 154, 5, "wp154");}

		if(item_name == "wp153_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 153, 1, "wp153");}
		if(item_name == "wp153_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 153, 2, "wp153");}
		if(item_name == "wp153_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 153, 3, "wp153");}
		if(item_name == "wp153_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 153, 4, "wp153");}
		if(item_name == "wp153_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 153, 5, "wp153");}

		if(item_name == "wp152_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 152, 1, "wp152");}
		if(item_name == "wp152_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 152, 2, "wp152");}
		if(item_name == "wp152_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 152, 3, "wp152");}
		if(item_name == "wp152_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 152, 4, "wp152");}
		if(item_name == "wp152_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 152, 5, "wp152");}

		if(item_name == "wp151_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 151, 1, "wp151");}
		if(item_name == "wp151_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 151, 2, "wp151");}
		if(item_name == "wp151_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 151, 3, "wp151");}
		if(item_name == "wp151_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 151, 4, "wp151");}
		if(item_name == "wp151_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 151, 5, "wp151");}
		
		// wp116 sits between the 15x groups and the 157 to 159 groups, but its values follow the
		// same five-tier pattern as every other weapon.
		if(item_name == "wp116_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 116, 1, "wp116");}
		if(item_name == "wp116_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 116, 2, "wp116");}
		if(item_name == "wp116_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 116, 3, "wp116");}
		if(item_name == "wp116_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 116, 4, "wp116");}
		if(item_name == "wp116_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 116, 5, "wp116");}
		
		if(item_name == "wp157_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 157, 1, "wp157");}
		if(item_name == "wp157_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 157, 2, "wp157");}
		if(item_name == "wp157_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 157, 3, "wp157");}
		if(item_name == "wp157_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 157, 4, "wp157");}
		if(item_name == "wp157_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 157, 5, "wp157");}

		if(item_name == "wp158_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 158, 1, "wp158");}
		if(item_name == "wp158_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 158, 2, "wp158");}
		if(item_name == "wp158_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 158, 3, "wp158");}
		if(item_name == "wp158_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 158, 4, "wp158");}
		if(item_name == "wp158_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 158, 5, "wp158");}

		if(item_name == "wp159_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 159, 1, "wp159");}
		if(item_name == "wp159_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 159, 2, "wp159");}
		if(item_name == "wp159_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 159, 3, "wp159");}
		if(item_name == "wp159_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 159, 4, "wp159");}
		if(item_name == "wp159_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 159, 5, "wp159");}

		// The last two weapon ladders, 220 and 221, follow the same pattern. wp221_5 is the final
		// name both in this method and in ac_list.
		if(item_name == "wp220_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 220, 1, "wp220");}
		if(item_name == "wp220_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 220, 2, "wp220");}
		if(item_name == "wp220_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 220, 3, "wp220");}
		if(item_name == "wp220_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 220, 4, "wp220");}
		if(item_name == "wp220_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 220, 5, "wp220");}

		if(item_name == "wp221_1") {return new flexi_achievement(item_name, "master", 2, 100, "Kill", 1500 , "weapon_kills_", 221, 1, "wp221");}
		if(item_name == "wp221_2") {return new flexi_achievement(item_name, "master", 2, 400, "Kill", 3000 , "weapon_kills_", 221, 2, "wp221");}
		if(item_name == "wp221_3") {return new flexi_achievement(item_name, "master", 2, 1000, "Kill", 4500 , "weapon_kills_", 221, 3, "wp221");}
		if(item_name == "wp221_4") {return new flexi_achievement(item_name, "master", 2, 2000, "Kill", 6000 , "weapon_kills_", 221, 4, "wp221");}
		if(item_name == "wp221_5") {return new flexi_achievement(item_name, "master", 2, 4000, "Kill", 7500 , "weapon_kills_", 221, 5, "wp221");}

		// Reached only when no branch matched, including for a null or differently cased name. The
		// requested name is appended to the message and written through Unity's Debug.Log, and no
		// exception is thrown.
		Debug.Log("The stage did not found : " + item_name);

		// Callers get null for any unknown name and must check for it before using the result. No
		// name in ac_list reaches this line.
		return null;
	}

	/// <summary>
	/// Holds 159 names, each appearing once: 14 rank, 9 totalz, 9 pvpk, 3 dship, 3 bossz, 1 wclct
	/// and 24 weapon ladders of 5. They follow the same group order as the branches in
	/// get_achievement, which never reads this array. The field is public, static and not readonly,
	/// so assigning a new array or changing an element changes what every later reader sees. An
	/// entry added to get_achievement without its name here is left out of any walk over this list.
	/// </summary>
	public static string[] ac_list =
	{
		"rank_1",
		"rank_2",
		"rank_3",
		"rank_4",
		"rank_5",
		"rank_6",
		"rank_7",
		"rank_8",
		"rank_9",
		"rank_10",
		"rank_11",
		"rank_12",
		"rank_13",
		"rank_14",
		
		"totalz_1",
		"totalz_2",
		"totalz_3",
		"totalz_4",
		"totalz_5",
		"totalz_6",
		"totalz_7",
		"totalz_8",
		"totalz_9",


		"pvpk_1",
		"pvpk_2",
		"pvpk_3",
		"pvpk_4",
		"pvpk_5",
		"pvpk_6",
		"pvpk_7",
		"pvpk_8",
		"pvpk_9",


		"dship1_0",
		"dship2_0",
		"dship3_0",

		"bossz1_0",
		"bossz2_0",
		"bossz3_0",

		"wclct_0",
		
		"wp100_1",
		"wp100_2",
		"wp100_3",
		"wp100_4",
		"wp100_5",

		"wp101_1",
		"wp101_2",
		"wp101_3",
		"wp101_4",
		"wp101_5",

		"wp102_1",
		"wp102_2",
		"wp102_3",
		"wp102_4",
		"wp102_5",

		"wp107_1",
		"wp107_2",
		"wp107_3",
		"wp107_4",
		"wp107_5",

		"wp108_1",
		"wp108_2",
		"wp108_3",
		"wp108_4",
		"wp108_5",

		"wp105_1",
		"wp105_2",
		"wp105_3",
		"wp105_4",
		"wp105_5",
		
		"wp109_1",
		"wp109_2",
		"wp109_3",
		"wp109_4",
		"wp109_5",
		
		"wp106_1",
		"wp106_2",
		"wp106_3",
		"wp106_4",
		"wp106_5",

		"wp103_1",
		"wp103_2",
		"wp103_3",
		"wp103_4",
		"wp103_5",

		"wp111_1",
		"wp111_2",
		"wp111_3",
		"wp111_4",
		"wp111_5",

		"wp148_1",
		"wp148_2",
		"wp148_3",
		"wp148_4",
		"wp148_5",

		"wp149_1",
		"wp149_2",
		"wp149_3",
		"wp149_4",
		"wp149_5",

		"wp118_1",
		"wp118_2",
		"wp118_3",
		"wp118_4",
		"wp118_5",

		"wp150_1",
		"wp150_2",
		"wp150_3",
		"wp150_4",
		"wp150_5",

		"wp154_1",
		"wp154_2",
		"wp154_3",
		"wp154_4",
		"wp154_5",

		"wp153_1",
		"wp153_2",
		"wp153_3",
		"wp153_4",
		"wp153_5",

		"wp152_1",
		"wp152_2",
		"wp152_3",
		"wp152_4",
		"wp152_5",

		"wp151_1",
		"wp151_2",
		"wp151_3",
		"wp151_4",
		"wp151_5",
		
		"wp116_1",
		"wp116_2",
		"wp116_3",
		"wp116_4",
		"wp116_5",
		
		"wp157_1",
		"wp157_2",
		"wp157_3",
		"wp157_4",
		"wp157_5",

		"wp158_1",
		"wp158_2",
		"wp158_3",
		"wp158_4",
		"wp158_5",

		"wp159_1",
		"wp159_2",
		"wp159_3",
		"wp159_4",
		"wp159_5",

		"wp220_1",
		"wp220_2",
		"wp220_3",
		"wp220_4",
		"wp220_5",
		
		"wp221_1",
		"wp221_2",
		"wp221_3",
		"wp221_4",
		"wp221_5"

	};
}
