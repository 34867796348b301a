/*
 * Holds the fixed stat table for 19 zombie and enemy types, plus lists of type ids grouped into
 * ordered sets. GetZombieInfo builds a ZombieInfo from hard-coded values, and ZombieInfo.exe_pool
 * calls it once per index to fill its pool. Each int[] list holds ten type ids, and each int[][]
 * set is an ordered array of those lists.
 */
using UnityEngine;

public static class ZombieInfoData {
	
	/// <summary>
	/// Must equal the number of ids that GetZombieInfo answers (0 to 18). exe_pool sizes its array
	/// by this value and stores whatever comes back, null included.
	/// </summary>
	public const int zombie_cnt = 19;
	/// <summary>
	/// Arguments follow the constructor order: hp, hp step, attack, attack step, exp damage, exp
	/// step, display name, fpl file. Each call allocates a new object, and ids outside 0 to 18
	/// return null.
	/// </summary>
	public static ZombieInfo GetZombieInfo(int p_type) {
		
		if(p_type == 0) {
			// Types 1, 7, 8, 9, 11 and 16 use the same numbers as this type and differ only by id
			// and name. Type 2 differs only in its exp values.
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "NORMAL Z", null);
    	}
		if(p_type == 1) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "FIRE Z", null);
    	}		
		if(p_type == 2) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 10.0f, 3.0f, "RED Z", null);
    	}
		if(p_type == 3) {
			return new ZombieInfo(p_type, 13.0f, 1.5f, 4.0f, 1f,  1.0f, 1.0f, "GREEN Z", null);
    	}		
		if(p_type == 4) {
			return new ZombieInfo(p_type, 15.0f, 2f, 6.0f, 1f, 1.0f, 1.0f, "WHITE Z", null);
    	}
		if(p_type == 5) {
			return new ZombieInfo(p_type, 22.0f, 2.5f, 8.0f, 2f, 1.0f, 1.0f, "BIG KNIFE Z", null);
    	}
		if(p_type == 6) {
			return new ZombieInfo(p_type, 18.0f, 2f, 6.0f, 1.5f, 1.0f, 1.0f, "FEAR Z", null);
    	}
		if(p_type == 7) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "NORMAL Z", null);
    	}
		if(p_type == 8) { 
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "NORMAL Z", null);
    	}
		if(p_type == 9) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "ZWAT", null);
    	}
		if(p_type == 10) { 
			return new ZombieInfo(p_type, 10.0f, 1.8f, 3.0f, 1.2f, 1.0f, 1.0f, "BIG HAND Z", null);
    	}
		if(p_type == 11) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "ZWAT RPG", null);
    	}
		if(p_type == 12) {
			return new ZombieInfo(p_type, 30.0f, 3f, 8.0f, 2f, 10.0f, 3.0f, "MEGA Z", null);
    	}
		if(p_type == 13) {
			// Only the three ship types carry an fpl file name. At real level 25 this type gets
			// Ceil(2.5) = 3 steps, so 200 + 3 × 9 = 227 hp.
			return new ZombieInfo(p_type, 200.0f, 9f, 16.0f, 2f, 10.0f, 3.0f, "DARK SHIP", "_enemy_airship1.fpl");
    	}
		if(p_type == 14) {
			return new ZombieInfo(p_type, 30.0f, 3f, 8.0f, 2f, 10.0f, 3.0f, "ANCIENT Z", null);
    	}
		if(p_type == 15) {
			return new ZombieInfo(p_type, 15.0f, 1.5f, 7.0f, 1.5f, 10.0f, 3.0f, "ABNORMAL Z", null);
    	}
		if(p_type == 16) {
			return new ZombieInfo(p_type, 10.0f, 1.5f, 3.0f, 1f, 1.0f, 1.0f, "STORM", null);
    	}
		if(p_type == 17) {
			return new ZombieInfo(p_type, 200.0f, 11f, 16.0f, 2f, 10.0f, 3.0f, "DARK SHIP Mk-2", "_enemy_airship2.fpl");
    	}		
		if(p_type == 18) {
			return new ZombieInfo(p_type, 200.0f, 13f, 16.0f, 2f, 10.0f, 3.0f, "DARK SHIP Mk-3", "_enemy_airship3.fpl");
    	}
		return null;	
	}
	
	/// <summary>
	/// Every list below holds ten type ids, drawn from 0 to 11, 15 and 16. None holds the boss and
	/// ship ids 12, 13, 14, 17 or 18.
	/// </summary>
	public static int[] ZTYPES_1 = {0, 0, 0, 0,	7, 7, 7, 8, 8, 8};
	public static int[] ZTYPES_2 = {1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
	public static int[] ZTYPES_3 = {4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
	public static int[] ZTYPES_4 = {5, 5, 5, 5, 5, 5, 5, 5, 5, 5};
	public static int[] ZTYPES_5 = {6, 6, 6, 6, 6, 6, 6, 6, 6, 6};

	public static int[] ALL_NORMAL 		= {10, 0, 0, 0, 7, 7, 7, 8, 8, 8};	
	public static int[] ALL_FIRE 		= {1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
	public static int[] ALL_EXPLOSIVE 	= {2, 2, 2, 2, 2, 2, 2, 2, 2, 2};
	public static int[] ALL_GREEN 		= {3, 3, 3, 3, 3, 3, 3, 3, 3, 3};
	public static int[] ALL_BIGKNIFE	= {5, 5, 5, 5, 5, 5, 5, 5, 5, 5};
	public static int[] ALL_BIGPINK		= {6, 6, 6, 6, 6, 6, 6, 6, 6, 6};
	
	public static int[] LEVEL_1 		= {10, 1, 2, 2, 0, 7, 		8, 0, 7, 		8};
	public static int[] LEVEL_2 		= {10, 1, 1, 2, 2, 2, 	0, 7, 8, 		0};
	public static int[] FIRE_EXPLOSIVE 	= {4, 1, 1, 1, 1, 2, 2,   2, 2, 		2};
	public static int[] MELEE 			= {4, 3, 3, 3, 0, 7, 8, 	0, 7,		8};	
	public static int[] MELEE2 			= {6, 6, 		6, 6, 0, 7, 8, 	0, 7,		8};	
	public static int[] MELEE3 			= {6, 6, 		3, 3, 3, 3, 	0, 7, 8,	0};
	public static int[] MELEE4 			= {5, 5, 5, 	5, 0, 7, 		8, 0, 7,	8};	
	public static int[] ABNORMAL 		= {10, 1, 		1, 1, 2, 2, 	2, 3, 3,	15};

	public static int[] FEAR 			= {10, 5, 		5, 5, 5, 6, 	6, 6, 6,	15};
	public static int[] VARIETY 		= {0,  1, 		2, 3, 4, 5, 	6, 7, 1,	10};	
	
	public static int[] ZARMY 			= {9, 9, 		9, 9, 9, 9, 	9, 9, 11, 11};	
	public static int[] NEW_FEAR 		= {10, 10,		10, 15,	 6, 6, 	5, 5, 	5, 3};
	public static int[] HALF_LAZER 		= {9, 9, 		9, 16, 	 11, 0, 7, 8, 	0, 7};	
	
	public static int[] MULTI_ATTACK	= {6, 6, 		11, 11, 	5, 2, 2, 3, 3, 1};
	
	public static int[] STORMY 			= {16, 16, 		16, 16, 16, 16, 16, 16, 11, 11};	
		
	public static int[] BOSS_RUSH		= {7, 8, 	4,	10, 		2, 1, 0,  15, 15, 15};
	
	public static int[] BALANCE			= {1, 1, 1, 2, 2, 5, 5, 5, 5, 5};

	/// <summary>
	/// The sets hold references to the lists above, not copies. Writing into a list such as
	/// FIRE_EXPLOSIVE therefore changes every set that holds it, and one set may hold the same list
	/// more than once.
	/// </summary>
	public static int[][] 
		ZPRE_1	= new int[][] {ZTYPES_1, ZTYPES_2, ZTYPES_3, ZTYPES_4, ZTYPES_5};
	/// <summary>
	/// Five references to the same ZTYPES_4 array.
	/// </summary>
	public static int[][] 
		ZPRE_2	= new int[][] {ZTYPES_4, ZTYPES_4, ZTYPES_4, ZTYPES_4, ZTYPES_4};	
	
	public static int[][] 
		CUSTOM2		= new int[][] {ALL_NORMAL, LEVEL_1, LEVEL_2, MELEE, FIRE_EXPLOSIVE, MELEE2, FIRE_EXPLOSIVE, MELEE3, ABNORMAL, MELEE4, FEAR};
	
	/// <summary>
	/// CUSTOM and DEFAULT_PRE hold the same seventeen lists in the same order, but they are
	/// separate outer arrays.
	/// </summary>
	public static int[][] 
		CUSTOM		= new int[][] {ALL_NORMAL, LEVEL_1, LEVEL_2, HALF_LAZER, 	MELEE, FIRE_EXPLOSIVE, MELEE2, ZARMY, 
								  FIRE_EXPLOSIVE, STORMY, MELEE3, ABNORMAL, 	MELEE4, FEAR, NEW_FEAR, MULTI_ATTACK, BOSS_RUSH}; 
	public static int[][]											  
		DEFAULT_PRE = new int[][] {ALL_NORMAL, LEVEL_1, LEVEL_2, HALF_LAZER, 	MELEE, FIRE_EXPLOSIVE, MELEE2, ZARMY, 
								  FIRE_EXPLOSIVE, STORMY, MELEE3, ABNORMAL, 	MELEE4, FEAR, NEW_FEAR, MULTI_ATTACK, BOSS_RUSH}; 
	public static int[][]											  
		ARMY_PRE	= new int[][] {HALF_LAZER, LEVEL_1, HALF_LAZER, LEVEL_2, HALF_LAZER, FIRE_EXPLOSIVE, HALF_LAZER, MELEE2, ABNORMAL, 
								  ZARMY, NEW_FEAR, ZTYPES_3, NEW_FEAR, MULTI_ATTACK, ALL_FIRE, STORMY, BOSS_RUSH};

	public static int[][]										  	
		HARD_PRE	= new int[][] {ABNORMAL, ZARMY, FEAR, FIRE_EXPLOSIVE, MULTI_ATTACK, ALL_GREEN, ZARMY, 
								  ALL_EXPLOSIVE, ALL_FIRE, STORMY, BOSS_RUSH};
	
	public static int[][]										  	
		MEDIUM_PRE	= new int[][] {LEVEL_2, HALF_LAZER, MELEE, FIRE_EXPLOSIVE, MELEE2, ZARMY, 
								  FIRE_EXPLOSIVE, MELEE3, ABNORMAL, 	MELEE4, FEAR, NEW_FEAR, MULTI_ATTACK};	
		
	public static int[][]										  
		BOSS_RUSH_PRE = new int[][] {STORMY, BOSS_RUSH, MULTI_ATTACK, BOSS_RUSH, STORMY, BOSS_RUSH, MULTI_ATTACK};
	
	public static int[][] STORM_PRE = new int[][] {STORMY, LEVEL_1, STORMY, LEVEL_2, STORMY, FIRE_EXPLOSIVE, STORMY, MELEE2, ABNORMAL, 
			STORMY, NEW_FEAR, ZTYPES_3, NEW_FEAR, MULTI_ATTACK, ALL_FIRE};
	
	/// <summary>
	/// Holds only ALL_GREEN, ten entries of type 3.
	/// </summary>
	public static int[][] ALL_GREEN_SET  = new int[][] {ALL_GREEN};
		
}
