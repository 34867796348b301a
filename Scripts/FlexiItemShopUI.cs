/*
 * Runs the shop window for weapon, armor and cloak items. open_win fills the list through
 * set_shop_mode and generate_item_entries, which spawn one entry per listed item under
 * contents_scope. set_current_entry records the chosen entry and its ShopItem, builds a 3D preview
 * and decides which action buttons show. Buying goes through a gem check, a confirm dialog and
 * exec_buy, while paid purchases go through purchaser_comp and return via reflect_purchased_item.
 * Most button handlers read the current item and entry, so set_current_entry must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フレキシ,CACUI
/// </summary>
public class FlexiItemShopUI : MonoBehaviour {
	// シングルトン用
	public static FlexiItemShopUI SP;

	private int current_weapon_type;
	/// <summary>
	/// Both fields stay null until set_current_entry. refresh_button_disp and the buy, equip and
	/// customize paths dereference them.
	/// </summary>
	private ShopItem current_weapon_comp;

	private entry_shop_item current_selected_entry;

	// UI
	public GameObject contents_scope;

	// プレハブ
	public GameObject entry_attachment_prefab;
	public GameObject preview_parent;	
	public Transform preview_obj_pos;
	public GameObject current_preview_obj;

	private FlexiWeaponSkin wepon_skin_comp;

	public FlexiItemStatsWin weapon_stats_win;
	public GameObject weapon_upgrade_win;

	// gem shop
	public GameObject gem_shop_panel;
	public FlexiPurchaser purchaser_comp;
	public Text purchase_panel_current_gem;

	// soldier customize
	public FlexiWeaponEditUI weapon_customize_comp;
	public GameObject control_disabled_image;

	// Buttons
	public GameObject button_buy;
	public GameObject button_purchase;
	public GameObject button_equip;
	public GameObject button_customize;
	public Text current_gem_text;
	public Text total_defence_text;
	public Text ammo_drop_text;

	/// <summary>
	/// Holds one of "weapon", "armor" or "item". It picks the list in generate_item_entries and
	/// what push_button_equip saves; any other value yields an empty list.
	/// </summary>
	private string current_shop_mode;

	private void Awake() {
		SP = this;
		current_shop_mode = "weapon";

		// Both lookups need the preview object to exist already under exactly these names. If the
		// second lookup finds nothing, .transform throws.
		preview_parent = GameObject.Find("flexi_preview_obj(Clone)");
		preview_obj_pos = GameObject.Find("flexi_preview_obj(Clone)/weapon_preview_point").transform;
	}

	// Use this for initialization
	void Start () {
		// The window starts hidden, along with the customize and gem panels, until open_win shows
		// it.
		inactive_all_win();
	}

	public void inactive_all_win()
	{
		weapon_customize_comp.gameObject.SetActive(false);
		gem_shop_panel.SetActive(false);

		gameObject.SetActive(false);
	}

	public void set_shop_mode(string p_mode)
	{
		current_shop_mode = p_mode;

		generate_item_entries();
	}

	private void generate_item_entries()
	{
		clear_lines();
		
		GameObject obj = null;

		bool is_selected = false;

		// weapon mode
		if(current_shop_mode == "weapon")
		{
			foreach(string name in ShopItem.WEAPON1_ITEMS)
			{
				ShopItem wc = ShopItem.GetShopItem(name);
				// Items whose price is exactly 10 are left off every list.
				if(wc.price != 10)
				{
					obj = set_entry_and_info(name);

					// Only the first weapon entry added receives button_select. The armor and item
					// lists send none.
					if(!is_selected)
					{
						obj.SendMessage("button_select");
						is_selected = true;
					}
				}
			}
		}
		// armor mode
		else if(current_shop_mode == "armor")
		{
			foreach(string name in ShopItem.HEAD_ITEMS)
			{
				ShopItem wc = ShopItem.GetShopItem(name);
				if(wc.price != 10)
				{
					obj = set_entry_and_info(name);
				}
			}
		}
		// item mode
		else if(current_shop_mode == "item")
		{
			foreach(string name in ShopItem.CLOAK_ITEMS)
			{
				ShopItem wc = ShopItem.GetShopItem(name);
				if(wc.price != 10)
				{
					obj = set_entry_and_info(name);
				}
			}
		}
	}

	public void open_win()
	{
		FlexiSeManager.play_menu_se(0);
		FlexiTransition.SP.fade_in();

		gameObject.SetActive(true);

		// Opening always resets to the weapon list, and the buy, purchase and equip buttons are
		// hidden only after that list has been built.
		set_shop_mode("weapon");

		// hide
		button_buy.SetActive(false);
		button_purchase.SetActive(false);
		button_equip.SetActive(false);
		purchaser_comp.init_purchase();

		refresh_current_gem();
		refresh_total_defence();
		refresh_ammo_drop_rate();
	}

	private void refresh_button_disp()
	{
		if(current_weapon_comp.is_own_this())
		{
			button_buy.SetActive(false);
			button_purchase.SetActive(false);

			if(!current_selected_entry.is_equiped)
			{
				button_equip.SetActive(true);
			}else{
				button_equip.SetActive(false);
			}
		}else{
			// 報酬アイテム(achiviment)なら表示しない
			if(current_weapon_comp.achievement_name == null)
			{
				button_buy.SetActive(true);
				if(current_weapon_comp.purchase_id != string.Empty)
				{
					button_purchase.SetActive(true);
				}else{
					button_purchase.SetActive(false);
				}
			}else{
				button_buy.SetActive(false);
				button_purchase.SetActive(false);
			}

			button_equip.SetActive(false);
		}


		if(current_weapon_comp.can_customize == 1)
		{
			button_customize.SetActive(true);
		}else{
			button_customize.SetActive(false);
		}
	}

	public void refresh_current_gem()
	{
		// Each label is updated only while its panel is active, reading data_total_gems from saved
		// data with 0 as the default. FlexiGetItemsManager.get_gems calls this after saving.
		if(gameObject.activeSelf)
		{
			current_gem_text.text = FlexiDataManager.road_int("data_total_gems", 0).ToString();
		}

		if(gem_shop_panel.activeSelf)
		{
			purchase_panel_current_gem.text = FlexiDataManager.road_int("data_total_gems", 0).ToString();
		}
	}

	private void set_preview_obj()
	{
		if(current_preview_obj)
		{
			Destroy(current_preview_obj);
		}

		// The preview root is parked at (-1000, -1000, 0) before the new object is built, which
		// also resets its z for the final placement below.
		preview_parent.transform.position = new Vector3(-1000f, -1000f, 0f);
		preview_parent.SetActive(true);
		
		GameObject prefab;

		// soldier prefab
		if(current_weapon_comp.icon_id == 1 || current_weapon_comp.icon_id == 2)
		{
			prefab = (GameObject)flexi_prefab_manager.SP.object_prefabs[6];
		}
		else if(current_weapon_comp.icon_id == 110)
		{
			prefab = (GameObject)flexi_prefab_manager.SP.object_prefabs[3];
		}
		else if(current_weapon_comp.icon_id == 106)
		{
			prefab = (GameObject)flexi_prefab_manager.SP.enemy_bullets[6];
		}
		else
		{
			prefab = (GameObject)flexi_prefab_manager.SP.weapon_prefabs[current_weapon_comp.third_skin_index];
		}

		GameObject obj = Instantiate(prefab, preview_obj_pos.position, Quaternion.identity) as GameObject;
		obj.transform.parent = preview_obj_pos;
		obj.transform.localPosition = Vector3.zero;

		Animator anim;

		// soldier
		if(current_weapon_comp.icon_id == 1 || current_weapon_comp.icon_id == 2)
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));

			Destroy(obj.GetComponent<Target>());
			obj.AddComponent<FlexiRotateY>();

			anim = obj.GetComponent<Animator>();
			anim.Play("idle", -1);

			if(current_weapon_comp.icon_id == 1)
			{
				// Icon 1 previews a head item on the soldier by putting material_i in slot 3 of
				// the skin array, the slot that FlexiHandWeapons also reads. Icon 2 keeps the
				// current skin and previews material_i as the cloak.
				obj.SendMessage("change_skin", new int[]{0,0,0,current_weapon_comp.material_i,0,0});
				obj.SendMessage("ChangePlayerCloak", ShopItem.GetCloakInd());
			}else if(current_weapon_comp.icon_id == 2)
			{
				obj.SendMessage("change_skin", ShopItem.GetSkinInd());
				obj.SendMessage("ChangePlayerCloak", current_weapon_comp.material_i);
			}
		}
		//　weapon
		else if(current_weapon_comp.icon_id == 103)
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 135f));
		}
		else if(current_weapon_comp.icon_id == 118)
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(315f, 270f, 90f));
		}
		else if(current_weapon_comp.icon_id == 110)
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

			obj.AddComponent<FlexiRotateY>();

			obj.SendMessage("disable_update");
		}
		else if(current_weapon_comp.icon_id == 106)
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 90f, 0));

			obj.AddComponent<FlexiRotateY>();

			Destroy(obj.GetComponent<Rigidbody>());
		}
		else
		{
			obj.transform.localRotation = Quaternion.Euler(new Vector3(-45f, 90f, -90f));
		}

		// The object is parented only to take on preview_obj_pos's position and rotation. It is
		// then detached, so moving preview_parent, which contains preview_obj_pos, leaves it in
		// place.
		obj.transform.parent = null;

		current_preview_obj = obj;

		Bounds bounds;

		// Icon 220 measures only its first child.
		if(current_weapon_comp.icon_id == 220)
		{
			bounds = FlexiGameObjUtil.get_obj_bounds(obj.transform.GetChild(0).gameObject);
		}else{
			bounds = FlexiGameObjUtil.get_obj_bounds(obj);
		}

		// The root is centred on the bounds in x and y and moved back by their diagonal. Starting
		// from z 0, a diagonal of 30 gives z -10.
		preview_parent.transform.position = new Vector3(bounds.center.x, bounds.center.y, preview_parent.transform.position.z - bounds.size.magnitude + 20f);
	}

	/// <summary>
	/// ショップ画面を閉じます
	/// </summary>
	public void close_win()
	{
		FlexiSeManager.play_menu_se(0);
		FlexiTransition.SP.fade_in();

		if(current_preview_obj)
		{
			Destroy(current_preview_obj);
		}

		preview_parent.SetActive(false);
		
		clear_lines();

		gameObject.SetActive(false);

		// Only in the menu_map scene does closing also refresh the map's status bar and level
		// panel.
		if(Application.loadedLevelName == "menu_map")
		{
			FlexiMenuMap.SP.set_status_bar_info();
			FlexiLevelManager.SP.show_level_panel();
		}
	}

	/// <summary>
	/// 全エントリの削除
	/// </summary>
	public void clear_lines()
	{
		// Destroy takes effect at the end of the frame, so old entries still sit under
		// contents_scope while generate_item_entries adds new ones.
		foreach(Transform n in contents_scope.transform)
		{
			GameObject.Destroy(n.gameObject);
		}
	}

	public void set_current_entry(entry_shop_item _entry)
	{
		current_selected_entry = _entry;

		// The chosen entry's item drives the preview, the button states and the stats panel, in
		// that order.
		current_weapon_comp = current_selected_entry.item_comp;

		set_preview_obj();

		refresh_button_disp();

		// stats win
		weapon_stats_win.gameObject.SetActive(true);
		weapon_upgrade_win.gameObject.SetActive(true);
		weapon_stats_win.set_info(current_weapon_comp);
	}

	// create an entry by weapon list
	public GameObject set_entry_and_info(string p_name)
	{
		GameObject entry = set_entry(contents_scope, entry_attachment_prefab);

		entry_shop_item entry_c = entry.GetComponent<entry_shop_item>();
		entry_c.set_info(p_name);

		return entry;
	}

	public GameObject set_entry(GameObject p_contents, GameObject p_entry_prefab)
	{
		GameObject obj = Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity) as GameObject;
		// SetParent with false keeps the prefab's local position, rotation and scale instead of
		// its world pose.
		obj.transform.SetParent(p_contents.transform, false);
		
		return obj;
	}

	/// <summary>
	/// 右下のアイテム購入ボタン
	/// </summary>
	public void push_button_buy()
	{
		FlexiSeManager.play_menu_se(0);

		// The gem check runs before any dialog. The dialog is given this object and the method
		// name exec_buy.
		if((int)FlexiDataManager.data_total_gems < current_weapon_comp.price)
		{
			FlexiDialogManager.SP.yes_dialog.set_info_and_show("Need more gems!", "OK", null, string.Empty);
			return;
		}


		FlexiDialogManager.SP.yes_no_dialog.set_info_and_show("Are you sure you want to buy?", "OK", "CANCEL", gameObject, "exec_buy", string.Empty);
	}

	public void exec_buy()
	{
		// After buy_item, the gem label, the entry and the buttons are refreshed, the item is
		// equipped through push_button_equip, and a BUY reward message is shown.
		current_weapon_comp.buy_item();

		refresh_current_gem();
		current_selected_entry.refresh();
		refresh_button_disp();

		push_button_equip();
		
		FlexiGetItemsManager.SP.get_item(current_weapon_comp.name, "BUY");
	}

	// purchase完了時の表示処理
	// receiptを確認してから呼び出す
	public void reflect_purchased_item(string p_item)
	{
		ShopItem sc = ShopItem.GetShopItem(p_item);
		
		// An unknown code returns with nothing granted. Otherwise got_item runs and every entry
		// under contents_scope receives a refresh message.
		if(sc == null)
		{
			return;
		}

		sc.got_item();
		contents_scope.BroadcastMessage("refresh");
		refresh_button_disp();

		// Only a purchase of the currently selected item is equipped automatically.
		if(sc.name == current_weapon_comp.name)
		{
			push_button_equip();
		}
		
		FlexiGetItemsManager.SP.get_item(p_item, "PURCHASE");
	}

	/// <summary>
	/// 右下のアイテム購入ボタン
	/// </summary>
	public void push_button_purchase()
	{
		FlexiSeManager.play_menu_se(0);

		purchaser_comp.BuyProductID(current_weapon_comp.purchase_id);
	}

	/// <summary>
	/// 右下のアイテム購入ボタン
	/// </summary>
	public void push_button_purchase(string p_product_id)
	{
		FlexiSeManager.play_menu_se(0);

		if(purchaser_comp != null)
		{
			purchaser_comp.BuyProductID(p_product_id);
		}
	}

	public void push_button_restore()
	{
		FlexiSeManager.play_menu_se(0);

		if(purchaser_comp != null)
		{
			purchaser_comp.RestorePurchases();
		}
	}

	/// <summary>
	/// 右下のアイテム装備ボタン
	/// </summary>
	public void push_button_equip()
	{
		FlexiSeManager.play_menu_se(0);

		// Weapon mode saves nothing here; only armor and item selections are written as equipment.
		if(current_shop_mode == "armor")
		{
			FlexiDataManager.write_data("data_head_equipment", current_weapon_comp.name);
			// FlexiHandWeapons.change_skin_by_current_val applies this value. The list is rebuilt
			// afterward so the entries reflect the new equipment.
			FmStatSharp.player_skin_ind = ShopItem.GetSkinInd(current_weapon_comp.name);

			if(vp_FPSPlayer.SP != null)
			{
				vp_FPSPlayer.SP.local_change_skin();
			}

			generate_item_entries();
			refresh_total_defence();
		}else if(current_shop_mode == "item")
		{
			FlexiDataManager.write_data("data_cloak_equipment", current_weapon_comp.name);

			if(vp_FPSPlayer.SP != null)
			{
				vp_FPSPlayer.SP.local_change_skin();
			}
			
			generate_item_entries();
		}
	}

	private void refresh_total_defence()
	{
		total_defence_text.text = string.Format("TOTAL DEFENCE(PvE): {0}\nRankBoost:+{1} Armor:+{2}", ShopItem.GetArmorDefence(), ShopItem.GetRankDefenceBoost(), ShopItem.GetEquipedArmorDefence());
	}

	public void refresh_ammo_drop_rate()
	{
		ammo_drop_text.text = string.Format("AMMO DROP RATE: +{0}%", FlexiObjectSpawn.get_ammo_boost_percent());
	}

	public void show_customize_panel()
	{
		FlexiSeManager.play_menu_se(0);

		// can_customize must be 1 here as well, or nothing opens.
		if(current_weapon_comp.can_customize == 1)
		{
			weapon_customize_comp.open_win(current_weapon_comp.icon_id, current_preview_obj);
		}
	}

	public void show_gem_shop_panel()
	{
		FlexiSeManager.play_menu_se(0);
		FlexiTransition.SP.fade_in();

		gem_shop_panel.SetActive(true);
		purchaser_comp.open_win();

		refresh_current_gem();
	}

	public void close_gem_shop_panel()
	{
		FlexiSeManager.play_menu_se(0);
		FlexiTransition.SP.fade_in();

		purchaser_comp.close_win();
		gem_shop_panel.SetActive(false);
	}


	public void start_process()
	{
		Debug.Log("start_process");
		// control_disabled_image covers the controls from start_process until end_process hides
		// it.
		control_disabled_image.SetActive(true);
	}

	public void end_process()
	{
		control_disabled_image.SetActive(false);
	}
}
