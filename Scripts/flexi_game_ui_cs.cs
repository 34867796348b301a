// The game's flexi_game_ui_cs: the in-game HUD (pick-up, score and kill messages, the ride progress circle, map loading, control point focus, edit-mode block tool, zoom button) and the in-game menu with the item slots.
using UnityEngine;
using UnityEngine.UI;

public class flexi_game_ui_cs : MonoBehaviour {

	public static flexi_game_ui_cs SP;

	// Pick-up messages (flexi_prefab_manager gui_prefabs[6], an ammo_message_cs) stack here for
	// ammo_message_time seconds.
	public GameObject contents_ammo_message;
	public float ammo_message_time = 2f;

	// the circle that fills while the ride key is held on a vehicle or an NPC (FlexiProggressCircle)
	public GameObject progress_circle_obj;

	// shown while a client receives the map
	public GameObject map_loading_obj;
	public FlexiProgressBar map_loading_bar;

	// "GAME START", hiding itself (hf_auto_inactive)
	public GameObject game_start_mes_obj;

	// Score pop-ups: a FlexiGeneralMes prefab (set_score_info) under contents_score_message.
	public GameObject score_mes_prefab;
	public GameObject contents_score_message;
	public float score_message_time = 2f;

	// who killed the local player, hiding itself (hf_auto_inactive)
	public GameObject killed_mes_obj;
	public Text killed_mes_label;

	// the control point the local player stands in: its letter and capture progress
	public GameObject control_progress_obj;
	public FlexiMessageLabel control_name_label;
	public FlexiProgressBar control_progress_bar;

	// the edit-mode block tool's name
	public Text block_mode_label;

	// the in-game menu's item slots (FmStatSharp.is_item_slots_disp)
	public GameObject item_slots_obj;

	// the on-screen zoom button of mobile controls
	public GameObject zoom_button_obj;

	// the names of FmStatSharp.block_mode 0, 1, 2
	static readonly string[] BLOCK_MODE_NAMES = { "NORMAL", "CREATIVE", "BOX" };

	FlexiControlPoint focus_control_point;

	void Awake() {
		SP = this;
	}

	void LateUpdate() {
		if (focus_control_point != null) {
			control_progress_bar.set_gauge(focus_control_point.get_current_progress_rate());
			control_progress_bar.set_color(focus_control_point.get_current_progress_team_color());
		}
	}

	public void disp_ammo_message(int p_weapon_id, int p_amount) {
		GameObject obj = Instantiate(flexi_prefab_manager.SP.gui_prefabs[6], contents_ammo_message.transform, false);
		obj.GetComponent<ammo_message_cs>().set_info(p_weapon_id, p_amount);
		Destroy(obj, ammo_message_time);
	}

	public void show_progress_circle() {
		progress_circle_obj.SetActive(true);
	}

	public void hide_progress_circle() {
		progress_circle_obj.SetActive(false);
	}

	public void show_map_loading_message() {
		map_loading_bar.set_gauge(0f);
		map_loading_obj.SetActive(true);
	}

	// p_progress from 0 to 1
	public void set_loading_map_progress(float p_progress) {
		map_loading_bar.set_gauge(p_progress);
	}

	public void hide_map_loading_message() {
		map_loading_obj.SetActive(false);
	}

	public void show_game_start_mes() {
		game_start_mes_obj.SetActive(true);
	}

	public void show_score_message(string p_mes, int p_score) {
		GameObject obj = Instantiate(score_mes_prefab, contents_score_message.transform, false);
		obj.GetComponent<FlexiGeneralMes>().set_score_info(p_mes, p_score, score_message_time, false);
	}

	public void show_killed_message(string p_killer_name) {
		killed_mes_label.text = "KILLED BY <color=red>" + p_killer_name + "</color>";
		killed_mes_obj.SetActive(false);
		killed_mes_obj.SetActive(true);
	}

	// The local player entered a control point: its letter and progress show until it leaves.
	public void set_focus_control_point(FlexiControlPoint p_cp) {
		focus_control_point = p_cp;
		control_name_label.set_text(FlexiStrUtil.ExcelColumnFromNumber(p_cp.get_cp_id()));
		control_progress_obj.SetActive(true);
	}

	public void hide_control_progress_message() {
		focus_control_point = null;
		control_progress_obj.SetActive(false);
	}

	public bool is_local_player_focus_this_control_point(int p_cp_id) {
		return focus_control_point != null && focus_control_point.get_cp_id() == p_cp_id;
	}

	/// <summary>
	/// Edit mode's L key: normal, creative (the block hit is replaced), box (fill between two
	/// clicks), in turn. A box corner already set is dropped.
	/// </summary>
	public void toggle_block_mode() {
		FmStatSharp.block_mode = (FmStatSharp.block_mode + 1) % BLOCK_MODE_NAMES.Length;
		FlexiGameController.SP.edit_start_block_pos = Vector3.zero;
		block_mode_label.text = BLOCK_MODE_NAMES[FmStatSharp.block_mode];
	}

	/// <summary>
	/// Opens the in-game menu with the item slots: the player stops and the cursor is freed, so
	/// slots can be swapped (UserPlayer.on_slot_button2).
	/// </summary>
	public void goto_edit_mode() {
		FmStatSharp.is_item_slots_disp = true;
		item_slots_obj.SetActive(true);
		vp_FPSPlayer.SP.pause_player();
		vp_FPSPlayer.SP.unlock_cursor();
		FlexiGameController.SP.refresh_slots();
	}

	/// <summary>
	/// The in-game menu's close button: a slot left selected is let go and play resumes.
	/// </summary>
	public void back_to_game() {
		FmStatSharp.is_item_slots_disp = false;
		item_slots_obj.SetActive(false);
		UserPlayer.current_selected_slot = -1;
		ugui_ingame_menu.SP.hide_cancel_button();
		ugui_ingame_menu.SP.hide_select_cursor();
		ugui_ingame_menu.SP.set_cursor(UserPlayer.current_cursor_index - 1 + UserPlayer.WEAPON_SLOT_OFFSET);
		vp_FPSPlayer.SP.pause_off_player();
		vp_FPSPlayer.SP.lock_cursor();
	}

	// The zoom button shows for a weapon that zooms: always, or for sniper rifles only, as the
	// options say (MobileMove.is_aim_enable).
	public void refresh_sniper_zoom_button() {
		vp_FPSShooter shooter = vp_FPSPlayer.SP.CurrentShooter;
		zoom_button_obj.SetActive(vp_FPSPlayer.SP.can_zoom != 0 && shooter != null
			&& (MobileMove.is_aim_enable || shooter.is_sniper));
	}

	/// <summary>
	/// Fills the new local player's weapon and item slots and shows them.
	/// </summary>
	public void init_gui_slots() {
		UserPlayer.local_player.load_slots();
		FlexiGameController.SP.refresh_slots();
	}

	// a slot of the in-game menu was pressed (entry_inventry_item)
	public void on_slot_button2(GameObject p_slot_obj) {
		UserPlayer.local_player.on_slot_button2(p_slot_obj.GetComponent<entry_inventry_item>());
	}
}
