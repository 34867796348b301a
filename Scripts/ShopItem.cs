// The game's ShopItem: an item of the store (head, cloak or weapon) built by ShopItemData, with ownership, upgrades and equipment kept through FlexiDataManager.
using UnityEngine;

public class ShopItem {

	/// <summary>
	/// Every weapon of ShopItemData, in store order; items priced 10 (titan and vehicle weapons)
	/// are left out of the store's list but found by their block id.
	/// </summary>
	public static string[] WEAPON1_ITEMS = {
		"shotgun", "mp5", "knife", "rpg", "grenade", "handgun",
		"titanmsg", "titangl", "titanfire", "vclmg", "vclrocket",
		"m16", "ak47", "deagle", "gl", "sentry", "sniper", "axe", "famas", "p90", "arwill",
		"g17", "uzi", "g36", "firegun", "minigun", "smaw", "m99sniper", "ar12", "awp"
	};

	public static string[] HEAD_ITEMS = {
		"head1", "head4", "head2", "head8", "head9", "head5", "head3", "head6", "head15", "head16",
		"head17", "head7", "head12", "head13", "head14", "head10", "head18", "head19", "head20", "head11"
	};

	public static string[] CLOAK_ITEMS = {
		"cloakNo", "cloak1", "cloak2", "cloak3", "cloak4", "cloak5", "cloak6"
	};

	// the camera weapon (vp_FPSCamera.m_Weapons, from 1) that holds a block to place; weapons use 1 to 33
	private const int BLOCK_WEAPON_INDEX = 16;

	public static ShopItem[] pool_objs;

	public string name;
	public string show_name;
	public int price;
	// head: skin material (flexi_material_manager.chara_skins); cloak: cloak index, -1 none
	public int material_i;
	// FlexiImpactPrefabManager.STORE_TYPE_HEAD (1), STORE_TYPE_CLOACK (2), or the weapon's block id
	public int icon_id;
	// 1 when scopes can be fitted
	public int can_customize;
	public string init_fire_rate;
	// damage (defence of a head), magazine size and magazines added by one upgrade, and the upgrade
	// costs per level (999999: no upgrade)
	public int upd_damage;
	public int upd_mag_size;
	public int upd_mags;
	public int cost_damage;
	public int cost_mag_size;
	public int cost_mags;
	// the store's product id for buying with money; empty means gems only
	public string purchase_id;
	// index into flexi_prefab_manager.weapon_prefabs of the model shown in the store
	public int third_skin_index;
	// 0 no zoom; the camera zooms to basic_fov / zoom_fov with the hand at zoom_x, zoom_y, zoom_z
	public int can_zoom;
	public float zoom_fov;
	public float zoom_x;
	public float zoom_y;
	public float zoom_z;
	// the achievement that gives this item; null when it is bought
	public string achievement_name;
	// the scope types (FlexiAttachment) the weapon takes; the first is the one it comes with
	public int[] scopes;
	// the weapon's entry in its hand model's WeaponController
	public int change_weapon_index;

	private string res_name;
	private int init_damage;
	private int init_mag_size;
	private int init_mags;
	private int weapon_index;
	private int skin_index;
	private int skin_team;
	private float spread;
	private float recoil;
	private float shoot_range;
	private float reload_time;

	/// <summary>
	/// The argument order of ShopItemData. Arguments named p_arg_N are not used by the game.
	/// </summary>
	public ShopItem(
			string p_name, string p_show_name, string p_res_name, int p_price,
			float p_arg_5, float p_arg_6, int p_material_i, int p_arg_8, int p_icon_id, int p_can_customize,
			int p_init_damage, string p_init_fire_rate, int p_init_mag_size, int p_init_mags,
			int p_upd_damage, int p_upd_mag_size, int p_upd_mags, int p_cost_damage, int p_cost_mag_size, int p_cost_mags,
			string p_purchase_id, int p_skin_index, int p_weapon_index, int p_arg_24, int p_arg_25, int p_arg_26, int p_arg_27,
			int p_third_skin_index, int p_arg_29, int p_can_zoom, float p_zoom_fov, double p_zoom_x, double p_zoom_y, double p_zoom_z,
			float p_arg_35, float p_spread, float p_arg_37, float p_arg_38, float p_recoil, float p_arg_40, float p_arg_41,
			string p_achievement_name, int[] p_scopes, int p_skin_team, int p_arg_45,
			float p_arg_46, float p_shoot_range, float p_reload_time, float p_arg_49, float p_arg_50,
			int p_arg_51, int p_arg_52, int p_change_weapon_index, int p_arg_54) {
		name = p_name;
		show_name = p_show_name;
		res_name = p_res_name;
		price = p_price;
		material_i = p_material_i;
		icon_id = p_icon_id;
		can_customize = p_can_customize;

		init_damage = p_init_damage;
		init_fire_rate = p_init_fire_rate;
		init_mag_size = p_init_mag_size;
		init_mags = p_init_mags;
		upd_damage = p_upd_damage;
		upd_mag_size = p_upd_mag_size;
		upd_mags = p_upd_mags;
		cost_damage = p_cost_damage;
		cost_mag_size = p_cost_mag_size;
		cost_mags = p_cost_mags;

		purchase_id = p_purchase_id;
		skin_index = p_skin_index;
		weapon_index = p_weapon_index;
		third_skin_index = p_third_skin_index;

		can_zoom = p_can_zoom;
		zoom_fov = p_zoom_fov;
		zoom_x = (float)p_zoom_x;
		zoom_y = (float)p_zoom_y;
		zoom_z = (float)p_zoom_z;

		spread = p_spread;
		recoil = p_recoil;
		achievement_name = p_achievement_name;
		scopes = p_scopes;
		skin_team = p_skin_team;
		shoot_range = p_shoot_range;
		reload_time = p_reload_time;
		change_weapon_index = p_change_weapon_index;
	}

	/// <summary>
	/// A new instance on every call; null for an unknown key.
	/// </summary>
	public static ShopItem GetShopItem(string p_name) {
		return ShopItemData.GetShopItem(p_name);
	}

	/// <summary>
	/// Keeps one instance of every item for the lookups by id. FlexiMemoryManager drops it between
	/// scenes; the lookups build it again when needed.
	/// </summary>
	public static void exe_pool() {
		pool_objs = new ShopItem[WEAPON1_ITEMS.Length + HEAD_ITEMS.Length + CLOAK_ITEMS.Length];
		int ii = 0;
		foreach (string item_name in WEAPON1_ITEMS) {
			pool_objs[ii++] = GetShopItem(item_name);
		}
		foreach (string item_name in HEAD_ITEMS) {
			pool_objs[ii++] = GetShopItem(item_name);
		}
		foreach (string item_name in CLOAK_ITEMS) {
			pool_objs[ii++] = GetShopItem(item_name);
		}
	}

	/// <summary>
	/// The weapon whose block id is p_icon_id, or null (heads and cloaks are no weapons).
	/// </summary>
	public static ShopItem GetWeaponFromIconId(int p_icon_id) {
		if (p_icon_id == FlexiImpactPrefabManager.STORE_TYPE_HEAD || p_icon_id == FlexiImpactPrefabManager.STORE_TYPE_CLOACK) {
			return null;
		}
		if (pool_objs == null) {
			exe_pool();
		}
		foreach (ShopItem item in pool_objs) {
			if (item.icon_id == p_icon_id) {
				return item;
			}
		}

		return null;
	}

	public static ShopItem get_shop_item(int p_block_id) {
		return GetWeaponFromIconId(p_block_id);
	}

	/// <summary>
	/// What the first-person view shows for a slot's block: [0] the camera weapon (from 1), [1] its
	/// hand skin, [2] 1 when it is a block to place, [3] the fitted scope type.
	/// </summary>
	public static int[] get_player_obj_index(int p_block_id) {
		ShopItem item = GetWeaponFromIconId(p_block_id);
		if (item == null) {
			return new int[] {BLOCK_WEAPON_INDEX, 0, 1, -1};
		}

		int scope = FlexiDataManager.road_int(item.name + "_scope", item.get_default_scope());
		return new int[] {item.weapon_index, item.skin_index, 0, scope};
	}

	/// <summary>
	/// The shooter of the camera weapon that fires this block's weapon; it holds that weapon's ammo.
	/// </summary>
	public static vp_FPSShooter get_shooter_comp_from_block_id(int p_block_id) {
		return get_hand_model_obj(p_block_id).GetComponent<vp_FPSShooter>();
	}

	/// <summary>
	/// The first-person model of the weapon whose block id is p_icon_id (it carries WeaponController).
	/// </summary>
	public static GameObject get_hand_model_obj(int p_icon_id) {
		int[] obj_index = get_player_obj_index(p_icon_id);
		return vp_FPSCamera.SP.m_Weapons[obj_index[0] - 1];
	}

	/// <summary>
	/// The kill feed's name of a weapon id; empty when no weapon has it (falls, explosions).
	/// </summary>
	public static string get_weapon_name(int p_weapon_id) {
		ShopItem item = GetWeaponFromIconId(p_weapon_id);
		if (item == null) {
			return string.Empty;
		}

		return item.show_name;
	}

	public int get_default_scope() {
		return scopes[0];
	}

	public bool is_weapon() {
		return icon_id != FlexiImpactPrefabManager.STORE_TYPE_HEAD && icon_id != FlexiImpactPrefabManager.STORE_TYPE_CLOACK;
	}

	// ---------- ownership ----------

	/// <summary>
	/// Owned when bought ("<name>_buy" is 1), when its achievement is reached, or when it is free
	/// (price 0).
	/// </summary>
	public bool is_own_this() {
		if (FlexiDataManager.road_int(name + "_buy", 0) == 1) {
			return true;
		}
		if (achievement_name != null) {
			return flexi_achievement.check_achieved_by_name(achievement_name);
		}

		return price == 0;
	}

	/// <summary>
	/// Marks the item owned and saves.
	/// </summary>
	public void got_item() {
		FlexiDataManager.write_data(name + "_buy", 1);
		FlexiDataManager.exec_save_data();
	}

	/// <summary>
	/// Takes the price from the saved gem total and sets the loaded copy to the same, then marks the
	/// item owned and saves. The caller (FlexiItemShopUI) has checked that the gems cover the price.
	/// </summary>
	public void buy_item() {
		int gems = FlexiDataManager.road_int("data_total_gems", 0) - price;
		FlexiDataManager.data_total_gems = gems;
		FlexiDataManager.write_data("data_total_gems", gems);
		got_item();
	}

	public static int get_own_weapon_count() {
		int count = 0;
		foreach (string item_name in WEAPON1_ITEMS) {
			if (GetShopItem(item_name).is_own_this()) {
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Owned weapons that have a price (the free ones left out).
	/// </summary>
	public static int get_bought_weapon_count() {
		int count = 0;
		foreach (string item_name in WEAPON1_ITEMS) {
			ShopItem item = GetShopItem(item_name);
			if (item.price > 0 && item.is_own_this()) {
				count++;
			}
		}

		return count;
	}

	public int load_this_weapon_kills() {
		return FlexiDataManager.road_int("weapon_kills_" + icon_id.ToString(), 0);
	}

	// ---------- upgrades ----------

	/// <summary>
	/// Damage (a head's defence) with the bought upgrades ("<name>_damage_level"); 0 for an unknown item.
	/// </summary>
	public static int GetWeaponDamage(string p_name) {
		ShopItem item = GetShopItem(p_name);
		if (item == null) {
			return 0;
		}

		return item.init_damage + FlexiDataManager.road_int(p_name + "_damage_level", 0) * item.upd_damage;
	}

	public static int GetWeaponMagSize(string p_name) {
		ShopItem item = GetShopItem(p_name);
		if (item == null) {
			return 0;
		}

		return item.init_mag_size + FlexiDataManager.road_int(p_name + "_mag_size_level", 0) * item.upd_mag_size;
	}

	public static int GetWeaponMags(string p_name) {
		ShopItem item = GetShopItem(p_name);
		if (item == null) {
			return 0;
		}

		return item.init_mags + FlexiDataManager.road_int(p_name + "_mags_level", 0) * item.upd_mags;
	}

	// ---------- defence and skins ----------

	/// <summary>
	/// The defence against zombies: the rank's boost plus the equipped head's.
	/// </summary>
	public static int GetArmorDefence() {
		return GetRankDefenceBoost() + GetEquipedArmorDefence();
	}

	/// <summary>
	/// One point per ten ranks.
	/// </summary>
	public static int GetRankDefenceBoost() {
		return FlexiDataManager.get_player_rank() / 10;
	}

	public static int GetEquipedArmorDefence() {
		return GetWeaponDamage(FlexiDataManager.road_string("data_head_equipment"));
	}

	/// <summary>
	/// The equipped cloak's index, -1 for none.
	/// </summary>
	public static int GetCloakInd() {
		ShopItem item = GetShopItem(FlexiDataManager.road_string("data_cloak_equipment"));
		if (item == null) {
			return -1;
		}

		return item.material_i;
	}

	/// <summary>
	/// The skin array of the equipped head.
	/// </summary>
	public static int[] GetSkinInd() {
		return GetSkinInd(FlexiDataManager.road_string("data_head_equipment"));
	}

	/// <summary>
	/// The skin array a head gives the player: [3] its material, [6] its team (1 or 2). An unknown
	/// name gives head1's.
	/// </summary>
	public static int[] GetSkinInd(string p_item_name) {
		ShopItem item = GetShopItem(p_item_name);
		if (item == null) {
			item = GetShopItem("head1");
		}

		return new int[] {0, 0, 0, item.material_i, 0, 0, item.skin_team};
	}

	// ---------- display ----------

	/// <summary>
	/// The price in gems, or what earns the item when an achievement gives it.
	/// </summary>
	public string get_price_text() {
		if (achievement_name != null) {
			flexi_achievement achieve = flexi_achievement.get_achievement(achievement_name);
			if (achieve != null) {
				return achieve.description;
			}
		}

		return price.ToString() + "G";
	}

	/// <summary>
	/// A weapon shows its block's icon; heads and cloaks their own sprite.
	/// </summary>
	public Sprite get_item_sprite() {
		if (is_weapon()) {
			if (!flexi_block_util.is_block_data_loaded) {
				flexi_block_util.load_block_data();
			}
			if (flexi_material_manager.icon_sprites == null) {
				flexi_material_manager.cash_icon_sprites();
			}
			return flexi_block_util.get_block_sprite(icon_id);
		}

		return Resources.Load(res_name, typeof(Sprite)) as Sprite;
	}

	public Material get_item_material() {
		return Resources.Load(res_name, typeof(Material)) as Material;
	}

	// stat rows of FlexiItemStatsWin, 0 to 100

	public int get_accuracy_for_disp() {
		return (int)Mathf.Clamp(100f - spread * 25f, 0f, 100f);
	}

	public int get_stability_for_disp() {
		return (int)Mathf.Clamp(100f - recoil * 100f, 0f, 100f);
	}

	public int get_shoot_range_for_disp() {
		return (int)Mathf.Clamp(shoot_range / 2f, 0f, 100f);
	}

	public float get_reload_time_for_disp() {
		return Mathf.Clamp(reload_time * 20f, 0f, 100f);
	}
}
