/*
 * Holds one zombie or enemy type's base values and per-step increases for hp, attack damage and
 * exp damage, and scales them by level. exe_pool must run before get_zombie_name, because it fills
 * the shared static pool_objs array from ZombieInfoData. Each level-based getter first turns the
 * game level into a real zombie level through get_real_zombie_level. The boss and ship selectors
 * use that same real level to pick type ids.
 */
using UnityEngine;

public class ZombieInfo {
	
	public static ZombieInfo[] pool_objs;
	
	public int type;
	public float init_hp;
	public float upd_hp;
	public float init_attack_damage;
	public float upd_attack_damage;
	public float init_exp_damage;
	public float upd_exp_damage;
	public string show_name;
	public string fpl_file;
	
	public ZombieInfo(
			int p_type,
			float p_init_hp,
			float p_upd_hp,
			float p_init_attack_damage,
			float p_upd_attack_damage,
			float p_init_exp_damage,
			float p_upd_exp_damage,
			string p_show_name,
			string p_fpl_file) {
		type = p_type;
		
		init_hp = p_init_hp;
		upd_hp = p_upd_hp;
		init_attack_damage = p_init_attack_damage;
		upd_attack_damage = p_upd_attack_damage;
		init_exp_damage = p_init_exp_damage;
		upd_exp_damage = p_upd_exp_damage;
		
		show_name = p_show_name;
		fpl_file = p_fpl_file;
	}
	
	public static void exe_pool() {
		
		// Slot ii holds type ii. ZombieInfoData defines types 0 to 18, which matches zombie_cnt,
		// so no slot is left null.
		pool_objs = new ZombieInfo[ZombieInfoData.zombie_cnt];
		for(int ii = 0; ii < pool_objs.Length; ii++)
		{
			pool_objs[ii] = GetZombieInfo(ii);
		}
		
	}
	
	public static string get_zombie_name(int p_type){
		
		// pool_objs is null until exe_pool has run, so calling this earlier throws. A type not in
		// the pool gets the generic name.
		for(int ii = 0; ii < pool_objs.Length; ii++)
		{
			if (pool_objs[ii].type == p_type) {
				return pool_objs[ii].show_name;
			}
		}
		
		return "Zombie";
	}
	
	public static ZombieInfo GetZombieInfo(int p_type) 
	{
		return ZombieInfoData.GetZombieInfo(p_type);
	}
	
	/// <summary>
	/// Challenge mode adds the stage's start level. Otherwise the game level is halved and rounded
	/// down, then ten per stage level is added: game level 7 on stage level 3 gives 3 + 30 = 33.
	/// </summary>
	public static int get_real_zombie_level(int p_game_level) {
		if (FlexiGameMode.is_challenge_mode()) {
			return p_game_level + FmStatSharp.current_game_stage.start_game_level;
		}
		else {
			return (int)Mathf.Floor(p_game_level / 2f) + FmStatSharp.current_game_stage.current_game_stage_level.level * 10;
		}
	}
	
	public static int get_boss_zombie_index_by_level(int p_game_level) {
		int zlevel = get_real_zombie_level(p_game_level);
		
		// A real level up to 120 gives type 12. Above that, FlexiMathUtil.get_sample picks from 12
		// and 14.
		if (zlevel <= 120) {
			return 12;
		}
				
		
		return FlexiMathUtil.get_sample(new int[] {12, 14});
	}

	public static int get_enemy_ship_index_by_level(int p_game_level) {
		
		int zlevel = get_real_zombie_level(p_game_level);
		
		if (zlevel <= 120) {
			return 13;
		}
		else if (zlevel <= 300) {
			return FlexiMathUtil.get_sample(new int[] {13, 17});
		}
		else {
			return FlexiMathUtil.get_sample(new int[] {13, 17, 18});
		}
	}
	
	public bool is_destroy_target_enemy() {
		// These are exactly the ids that the boss and ship selectors above can return.
		if (type == 12 || type == 13 || type == 14 || type == 17 || type == 18) {
			return true;
		}
		
		return false;
	}
	
	public float get_zombie_hp(int p_game_level) {
		
		p_game_level = get_real_zombie_level(p_game_level);
		
		// Each started block of ten real levels adds one upd_hp. Real level 33 gives Ceil(3.3) = 4
		// steps, so 10 + 4 × 1.5 = 16. Real level 0 leaves init_hp. The two damage getters below
		// use the same rule.
		float ret_hp = this.init_hp + Mathf.Ceil(p_game_level / 10f) * this.upd_hp;
		
		return ret_hp;
	}
	
	public float get_zombie_attack_damage(int p_game_level) {

		p_game_level = get_real_zombie_level(p_game_level);
		float ret_damage = this.init_attack_damage + Mathf.Ceil(p_game_level / 10f) * this.upd_attack_damage;
		
		return ret_damage;
	}
	
	public float get_zombie_exp_damage(int p_game_level) {

		p_game_level = get_real_zombie_level(p_game_level);
		float ret_damage = this.init_exp_damage + Mathf.Ceil(p_game_level / 10f) * this.upd_exp_damage;
		
		return ret_damage;
	}
	
}
