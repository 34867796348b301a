// The game's ugui_ingame_menu: the slots of the in-game menu (8 weapon slots, ids 100-107, and 32 item slots of the current page, ids 0-31), the current weapon's cursor, the cursor of a slot picked for a swap with its popup, and the round message.
using UnityEngine;
using UnityEngine.UI;

public class ugui_ingame_menu : MonoBehaviour {

	public static ugui_ingame_menu SP;

	public entry_inventry_item[] weapon_slot_entries;
	public entry_inventry_item[] item_slot_entries;

	// on the current weapon's slot
	public GameObject cursor_obj;
	// on the slot picked while the item slots show, waiting for the slot to swap with
	public GameObject select_cursor_obj;
	// the picked slot's popup (its icon, Edit and Cancel)
	public FlexiWinWeaponEdit win_weapon_edit;

	// the round's state above the ready countdown ("ROUND STARTS IN", waiting for players)
	public Text general_mes_label;

	void Awake() {
		SP = this;
		for (int i = 0; i < weapon_slot_entries.Length; i++) {
			weapon_slot_entries[i].slot_id = UserPlayer.WEAPON_SLOT_OFFSET + i;
		}
		for (int i = 0; i < item_slot_entries.Length; i++) {
			item_slot_entries[i].slot_id = i;
		}
	}

	entry_inventry_item get_entry(int p_slot_id) {
		if (p_slot_id >= UserPlayer.WEAPON_SLOT_OFFSET) {
			return weapon_slot_entries[p_slot_id - UserPlayer.WEAPON_SLOT_OFFSET];
		}
		return item_slot_entries[p_slot_id];
	}

	public void refresh_slot(int p_slot_id) {
		get_entry(p_slot_id).refresh(UserPlayer.local_player);
	}

	/// <summary>
	/// While the item slots show, this marks the slot picked for a swap; otherwise the current
	/// weapon's slot.
	/// </summary>
	public void set_cursor(int p_slot_id) {
		GameObject cursor = FmStatSharp.is_item_slots_disp ? select_cursor_obj : cursor_obj;
		cursor.transform.position = get_entry(p_slot_id).transform.position;
		cursor.SetActive(true);
	}

	public void hide_select_cursor() {
		select_cursor_obj.SetActive(false);
		win_weapon_edit.gameObject.SetActive(false);
	}

	// A slot was picked: its popup shows the item, with Cancel.
	public void show_cancel_button() {
		win_weapon_edit.gameObject.SetActive(true);
		win_weapon_edit.set_info(UserPlayer.local_player.get_item_id(UserPlayer.current_selected_slot));
		win_weapon_edit.show_cancel_button();
	}

	public void hide_cancel_button() {
		win_weapon_edit.hide_cancel_button();
	}

	public void show_general_message(string p_mes) {
		general_mes_label.text = p_mes;
	}
}
