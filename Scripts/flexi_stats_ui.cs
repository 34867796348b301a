/*
 * Fills the Stats menu's three lists once, at start: overview rows of saved player figures grouped
 * under header rows, one row per weapon in ShopItem.WEAPON1_ITEMS with its icon and kill count,
 * and one row per achievement that is_too_high does not reject. Every row is a prefab instance
 * made by set_entry and parented under its list container; the typed helpers then fetch the row's
 * component and pass it the data. Rows appear in the order the calls are made, since each new
 * child goes last under its parent.
 */
using UnityEngine;

// control Stats menu
[System.Serializable]
public class flexi_stats_ui : MonoBehaviour {
	// content containers
	public GameObject contents_overview;
	public GameObject contents_weapons;
	public GameObject contents_achivements;

	// template UI entry for instantiation
	public GameObject entry_overview_prefab;
	public GameObject entry_overview_header_prefab;
	public GameObject entry_weapon_prefab;
	public GameObject entry_achivement_prefab;

	private int sprite_num = 0;

	// Use this for initialization
	public virtual void Start () {
		// show all data
		flexi_material_manager.cash_icon_sprites();

		// overview contents
		set_overview_header_entry("GENERAL");
		set_overview_entry("RANK", FlexiDataManager.get_player_rank().ToString());
		set_overview_entry("TOTAL ZOMBIE KILLS", FlexiDataManager.road_int("data_total_zombies", 0).ToString());
		set_overview_entry("BEST SCORE", FlexiDataManager.road_int("data_best_score", 0).ToString());
		set_overview_entry("TOTAL SCORE", FlexiDataManager.road_int("data_total_score", 0).ToString());
		set_overview_entry("WEAPONS", ShopItem.get_own_weapon_count().ToString());

		// Each header call adds a header row ahead of the entries that follow it, so the order of
		// these calls is the grouping shown on screen.
		set_overview_header_entry("COOP");
		set_overview_entry("BEST TEAM SCORE", FlexiDataManager.road_int("data_best_team_score", 0).ToString());
		set_overview_entry("TOTAL TEAM SCORE", FlexiDataManager.road_int("data_total_team_score", 0).ToString());

		set_overview_header_entry("PVP");
		set_overview_entry("TOTAL PVP KILLS", FlexiDataManager.road_int("pvp_kills", 0).ToString());
		set_overview_entry("DEATHMATCH KILLS", FlexiDataManager.road_int("dm_kills", 0).ToString());
		set_overview_entry("TEAM DEATHMATCH KILLS", FlexiDataManager.road_int("tdm_kills", 0).ToString());
		set_overview_entry("PVP MATCHES", FlexiDataManager.road_int("pvp_mathches", 0).ToString());
		set_overview_entry("TEAM DEATHMATCH WINS", FlexiDataManager.road_int("tdm_wins", 0).ToString());

		// weapon contents
		ShopItem w_info;
		int kills = 0;
		foreach(string cur_wp in ShopItem.WEAPON1_ITEMS) {
			w_info = ShopItem.GetShopItem(cur_wp);
			// uv_textures is read right after select_uv for this weapon's icon id, and its element
			// 2 picks the sprite from the cache filled at the top of Start.
			ChunkMaker.select_uv((short)w_info.icon_id);
			kills = w_info.load_this_weapon_kills();
			set_weapon_entry(flexi_material_manager.icon_sprites[ChunkMaker.uv_textures[2]], w_info.show_name, kills.ToString());
		}

		// achievement contents
		flexi_achievement achieve = null;
		foreach(string cur_ac in flexi_achievement_data.ac_list) {
			achieve = flexi_achievement.get_achievement(cur_ac);
			// Achievements for which is_too_high returns true get no row.
			if(!achieve.is_too_high()) {
				set_achievement_entry(achieve);
			}
		}
	}

	/*
	 * instantiate an overview entry
	 */
	public virtual void set_overview_entry (string p_key, string p_data) {
		GameObject entry = set_entry(contents_overview, entry_overview_prefab);
		entry_overview entry_comp = (entry_overview)entry.GetComponent(typeof(entry_overview));
		entry_comp.set_info(p_key, p_data);
	}

	// set header
	public virtual void set_overview_header_entry (string p_key) {
		GameObject entry = set_entry(contents_overview, entry_overview_header_prefab);
		entry_overview entry_comp = (entry_overview)entry.GetComponent(typeof(entry_overview));
		// The empty data string does no harm to a header prefab without a data Text, since
		// entry_overview.set_info writes data only when data_obj is set.
		entry_comp.set_info(p_key, "");
	}

	/*
	 * instantiate an weapon entry
	 */
	public virtual void set_weapon_entry (Sprite p_sprite, string p_name, string p_kills) {
		GameObject entry = set_entry(contents_weapons, entry_weapon_prefab);
		EntryWeapons entry_comp = (EntryWeapons)entry.GetComponent(typeof(EntryWeapons));
		entry_comp.set_info(p_sprite, p_name, p_kills);
	}

	/*
	 * instantiate an achievement entry
	 */
	public virtual void set_achievement_entry (flexi_achievement p_achieve) {
		GameObject entry = set_entry(contents_achivements, entry_achivement_prefab);
		EntryAchievement entry_comp = (EntryAchievement)entry.GetComponent(typeof(EntryAchievement));
		entry_comp.set_info(p_achieve);
	}

	/*
	 * instantiate an entry
	 */
	public virtual GameObject set_entry (GameObject p_contents, GameObject p_entry_prefab) {
		// SetParent with worldPositionStays false keeps the prefab's local position, rotation and
		// scale relative to the container rather than the spawn pose in world space.
		GameObject entry = (GameObject)MonoBehaviour.Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
		entry.transform.SetParent(p_contents.transform, false);
		return entry;
	}

}
