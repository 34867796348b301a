/*
 * Describes one achievement and checks it against stored progress. The constructor builds the
 * display text by type. check_achieved compares a counter, the player rank or the owned weapon
 * count with reach_amount. The progress text and progress rate use the same sources, capped at
 * reach_amount. An achievement counts as claimed when a nonzero value is stored under ac_ plus its
 * name. Tiered entries are looked up by ac_cd, an underscore and the level.
 */
using UnityEngine;

/// <summary>
/// 実績クラスのコレクション?
///  貯められるアイテムとも言える.
/// </summary>

public class flexi_achievement {

	public string		name;
	public string		show_name;
	public int			achieve_type;
	public int			reach_amount;
	public string		description;
	public int			reward_gem;
	public string		data_key;
	public int			weapon_icon_id;
	public int			level;
	public string		ac_cd;


	public flexi_achievement(	string p_name, string p_show_name, int p_achieve_type, int p_reach_amount, string p_description, 
	                          	int p_reward_gem, string p_data_key, int p_weapon_icon_id, int p_level, string p_ac_cd)
	{
		
		// Weapon-load achievements ignore p_show_name and p_description and build both texts from
		// the weapon's name, e.g. X master 2 and Kill 500 zombies with X.
		if(p_achieve_type == flexi_achievement_data.IK_WEAPON_LOAD_COUNTER_TYPE)
		{
			ShopItem w_data = ShopItem.GetWeaponFromIconId(p_weapon_icon_id);
			show_name = string.Format("{0} master {1}" , w_data.show_name , p_level);
			description = string.Format("Kill {0} zombies with {1}" , p_reach_amount , w_data.show_name);
		}
		else if(p_achieve_type == flexi_achievement_data.IK_WEAPON_ZKILL_COUNTER_TYPE)
		{
			show_name = format_name(p_level , p_show_name);
			// Here p_weapon_icon_id is used as a zombie type id.
			description = format_desc(p_reach_amount, p_description, ZombieInfo.GetZombieInfo(p_weapon_icon_id).show_name);
		}
		else
		{
			show_name = format_name(p_level , p_show_name);
			// Other types fill placeholder {0} of p_description with reach_amount.
			description = string.Format(p_description, p_reach_amount);
		}

		name = p_name;
		achieve_type = p_achieve_type;
		reach_amount = p_reach_amount;
		reward_gem = p_reward_gem;
		data_key = p_data_key;
		weapon_icon_id = p_weapon_icon_id;
		level = p_level;
		ac_cd = p_ac_cd;
	}

	string format_name(int p_level, string p_show_name)
	{
		// Level 0 shows the bare name; any other level is appended, e.g. Name 3.
		if(p_level == 0)
		{
			return string.Format("{0}" , p_show_name);	
		}
		return string.Format("{0} {1}" , p_show_name , p_level);	
	}

	string format_desc(int p_amount, string p_desc, string p_value)
	{
		// An amount of 1 supplies only {0}, the zombie name; any other amount also supplies {1},
		// the amount.
		if(p_amount == 1)
		{
			return string.Format(p_desc, p_value);
		}
		else
		{
			return string.Format(p_desc, p_value , p_amount);
		}
	}

	public static flexi_achievement get_achievement(string item_name)
	{
		return flexi_achievement_data.get_achievement(item_name);
	}

	public flexi_achievement get_pre_achievement()
	{
		// The previous tier's key is ac_cd, an underscore and level minus one, e.g. level 3 with
		// ac_cd k looks up k_2.
		return flexi_achievement_data.get_achievement(ac_cd + "_" + (level - 1).ToString());
	}

	public static bool check_achieved_by_name(string p_name)
	{
		flexi_achievement achieve_comp = get_achievement(p_name);
		if(achieve_comp == null)
		{
			return false;
		}
		return achieve_comp.check_achieved();
	}


	// 実績リストの中に、指定タイプがあるか探して、return_check_type
	public static void check_achieved_by_type(int p_type)
	{
		// Pays the reward gems through FlexiGetItemsManager for each achievement of this type that
		// is met but not yet claimed, then marks it claimed so a later call skips it.
		for(int i = 0 ; i < flexi_achievement_data.ac_list.Length ; i++)
		{
			flexi_achievement achieve_comp = get_achievement(flexi_achievement_data.ac_list[i]);
			if(achieve_comp == null)
			{
				continue;
			}

			if(achieve_comp.achieve_type == p_type)
			{
				if(achieve_comp.is_achieved_but_not_stored())
				{
					FlexiGetItemsManager.SP.get_gems(achieve_comp.reward_gem, "ACHIEVEMENT");
					achieve_comp.store_achieve();
				}
			}
		}
	}


	public bool check_achieved()
	{
		if(achieve_type == flexi_achievement_data.IK_KILL_COUNTER_TYPE)
		{
			int current_amount = FlexiDataManager.road_int(data_key, 0);
			if(current_amount >= reach_amount)
			{
				return true;
			}
		}
		else if(achieve_type == flexi_achievement_data.IK_WEAPON_LOAD_COUNTER_TYPE || 
		        achieve_type == flexi_achievement_data.IK_WEAPON_ZKILL_COUNTER_TYPE)
		{
			// Per-weapon counters are stored under data_key with the weapon icon id appended, e.g.
			// key kills and id 7 reads kills7.
			int current_amount = FlexiDataManager.road_int(data_key + weapon_icon_id.ToString(), 0);
			if(current_amount >= reach_amount)
			{
				return true;
			}
		}
		else if(achieve_type == flexi_achievement_data.IK_RANK_TYPE)
		{
			int my_rank = FlexiDataManager.get_player_rank();
			if(my_rank >= reach_amount)
			{
				return true;
			}
		}else if(achieve_type == flexi_achievement_data.IK_WEAPON_COLLECT_TYPE)
		{
			int num_of_collected_weapon = ShopItem.get_own_weapon_count();
			if(num_of_collected_weapon >= reach_amount)
			{
				return true;
			}
		}
		// Unknown types and unmet goals both return false.
		return false;
	}

	public static void check_zkill_achieved(int p_z_type)
	{
	}

	public string get_progress_text()
	{
		string ret = "";
		if(achieve_type == flexi_achievement_data.IK_KILL_COUNTER_TYPE)
		{
			// Capped so the text never goes past the goal, e.g. 130 kills toward 100 shows 100 /
			// 100.
			int current_amount = Mathf.Min(reach_amount , FlexiDataManager.road_int(data_key, 0));
			ret = current_amount.ToString() + " / " + reach_amount.ToString();
		}
		else if(achieve_type == flexi_achievement_data.IK_WEAPON_LOAD_COUNTER_TYPE || 
		        achieve_type == flexi_achievement_data.IK_WEAPON_ZKILL_COUNTER_TYPE)
		{
			int current_amount = Mathf.Min(reach_amount , FlexiDataManager.road_int(data_key + weapon_icon_id.ToString(), 0));
			ret = current_amount.ToString() + " / " + reach_amount.ToString();
		}
		else if(achieve_type == flexi_achievement_data.IK_RANK_TYPE)
		{
			int my_rank = Mathf.Min(reach_amount , FlexiDataManager.get_player_rank());
			ret = my_rank.ToString() + " / " + reach_amount.ToString();
		}else if(achieve_type == flexi_achievement_data.IK_WEAPON_COLLECT_TYPE)
		{
			int current_amount = Mathf.Min(reach_amount , ShopItem.get_own_weapon_count());
			ret = current_amount.ToString() + " / " + reach_amount.ToString();
		}
		return ret;
	}

	public float get_progress_rate()
	{
		float ret = 0;
		if(achieve_type == flexi_achievement_data.IK_KILL_COUNTER_TYPE)
		{
			int current_amount = Mathf.Min(reach_amount , FlexiDataManager.road_int(data_key, 0));
			// Gives a value from 0 to 1, e.g. 40 of 100 is 0.4; unknown types give 0.
			ret = (float)current_amount / (float)reach_amount;
		}
		else if(achieve_type == flexi_achievement_data.IK_WEAPON_LOAD_COUNTER_TYPE ||
		        achieve_type == flexi_achievement_data.IK_WEAPON_ZKILL_COUNTER_TYPE)
		{
			int current_amount = Mathf.Min(reach_amount , FlexiDataManager.road_int(data_key + weapon_icon_id.ToString(), 0));
			ret = (float)current_amount / (float)reach_amount;
		}
		else if(achieve_type == flexi_achievement_data.IK_RANK_TYPE)
		{
			int my_rank = Mathf.Min(reach_amount , FlexiDataManager.get_player_rank());
			ret = (float)my_rank / (float)reach_amount;
		}
		else if(achieve_type == flexi_achievement_data.IK_WEAPON_COLLECT_TYPE)
		{
			int current_amount = Mathf.Min(reach_amount , ShopItem.get_own_weapon_count());
			ret = (float)current_amount / (float)reach_amount;
		}
		return ret;
	}

	public int store_achieve()
	{
		// Returns 0 if the achievement was already claimed, 1 if it is claimed now, and 2 if its
		// goal is not yet met.
		int data = FlexiDataManager.road_int("ac_" + name, 0);
		if(data != 0)
		{
			return 0;
		}

		if(check_achieved())
		{
			// 未確認で、Achieveできてたら保存して返す
			FlexiDataManager.write_data("ac_" + name, data + 1);
			return 1;
		}
		return 2;
	}

	public bool is_too_high()
	{
		// Only level 2 and above have a previous tier. A tier is too high when that previous tier
		// exists and is not yet met.
		if(level >= 2)
		{
			flexi_achievement pre_ac = get_pre_achievement();
			if(pre_ac != null)
			{
				if(pre_ac.check_achieved() == false)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void give_reward_gem()
	{
		Debug.Log("give_reward_gem : " + name + " , " + reward_gem.ToString());
		// Adds the gems straight to the stored total and writes it, without touching the claimed
		// flag.
		FlexiDataManager.data_total_gems = FlexiDataManager.data_total_gems + reward_gem;
		FlexiDataManager.write_data("data_total_gems", (int)FlexiDataManager.data_total_gems);
	}

	public bool is_achieved_but_not_stored()
	{
		// Uses the same claimed check as store_achieve, but writes nothing.
		int data = FlexiDataManager.road_int("ac_" + name, 0);
		if(data != 0)
		{
			return false;
		}

		if(check_achieved())
		{
			return true;
		}

		return false;
	}

	public static void iko_reward_gems()
	{
		// Rewards every achievement whose goal is met, without reading or setting the ac_ claimed
		// flag.
		for(int i = 0 ; i < flexi_achievement_data.ac_list.Length ; i++)
		{
			flexi_achievement achieve_comp = get_achievement(flexi_achievement_data.ac_list[i]);
			if(achieve_comp == null)
			{
				continue;
			}

			if(achieve_comp.check_achieved())
			{
				achieve_comp.give_reward_gem();
			}
		}
	}
}
