/*
 * Drives a zoomable world-map menu: Awake loads saved and block data and publishes the instance in
 * SP, and Start fills the status bar, collects the map's location markers and shows the top level.
 * Tapping a main location switches to level 2 (that group's markers) and starts a timed
 * pan-and-zoom that Update advances each frame; the zoom-back button reverses it. Between
 * transitions LateUpdate clamps the scroll view to a small window. Other marker types open panels,
 * send messages to other menu handlers on this GameObject, or load the "loading" scene for the
 * "ghq" stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class FlexiMenuMap : MonoBehaviour
{
	public static FlexiMenuMap SP;

	public Text label_player_rank_comp;
	public Text label_player_name_comp;
	public Text label_zombie_kills_comp;

	public GameObject button_zoom_back;
	public UnityEngine.UI.ScrollRect map_scroll_rect;
	public GameObject main_map_image_obj;

	/// <summary>
	/// 1 shows top-level markers; 2 shows one group's markers and sets the zoom direction in
	/// manage_transitions.
	/// </summary>
	private int current_map_level = 1;
	private FlexiMapLocation[] location_comps;

	public FlexiMapDescriptionUI _panel_description_comp;
	public FlexiStageSelectUI _panel_stage_select_comp;

	void Awake ()
	{
		// Set in Awake so other scripts can reach SP from their Start.
		SP = this;

		DataController.load_all_data();
		if (!flexi_block_util.is_block_data_loaded) {
			flexi_block_util.load_block_data();
		}
	}

	// Use this for initialization
	void Start ()
	{
		FmStatSharp.current_game_stage = null;

		set_status_bar_info();

		// Without includeInactive, only markers active at this moment are collected; later
		// show/hide only toggles these.
		location_comps = main_map_image_obj.GetComponentsInChildren<FlexiMapLocation> ();
		map_scroll_rect.horizontalNormalizedPosition = 0.5f;
		map_scroll_rect.verticalNormalizedPosition = 0.5f;

		back_to_first_location ();
	}

	private float speed = 1.0f;
	private float startTime;
	private float journeyLength;
	private Vector2 start_pos;
	private Vector2 end_pos;
	/// <summary>
	/// While true, Update animates and LateUpdate stops clamping so the view can travel.
	/// </summary>
	private bool is_trasition_started = false;

	// Update is called once per frame
	void Update ()
	{
		if (is_trasition_started) {
			manage_transitions ();
		}
	}

	void LateUpdate ()
	{
		if (!is_trasition_started) {
			if (current_map_level == 1) {
				map_scroll_rect.horizontalNormalizedPosition = Mathf.Clamp (map_scroll_rect.horizontalNormalizedPosition, 0.43f, 0.57f);
				map_scroll_rect.verticalNormalizedPosition = Mathf.Clamp (map_scroll_rect.verticalNormalizedPosition, 0.45f, 0.55f);
			} else {
				// At level 2 the view may drift only ±0.03 around the target of the last
				// transition.
				map_scroll_rect.horizontalNormalizedPosition = Mathf.Clamp (map_scroll_rect.horizontalNormalizedPosition, end_pos.x - 0.03f, end_pos.x + 0.03f);
				map_scroll_rect.verticalNormalizedPosition = Mathf.Clamp (map_scroll_rect.verticalNormalizedPosition, end_pos.y - 0.03f, end_pos.y + 0.03f);
			}
		}
	}


	public void set_status_bar_info ()
	{
		label_player_rank_comp.text = FlexiDataManager.get_player_rank ().ToString ();

		// The kills label is filled with the gem total.
		label_zombie_kills_comp.text = FlexiDataManager.data_total_gems.ToString ();

		label_player_name_comp.text = FlexiDataManager.road_string ("PlayerName", "Player");

		// An empty stored name is replaced by "Player" and saved at once.
		if (label_player_name_comp.text == string.Empty) {
			FlexiDataManager.write_data ("PlayerName", "Player");
			label_player_name_comp.text = "Player";
			FlexiDataManager.exec_save_data ();
		}
	}

	void start_transition (Vector2 p_start_pos, Vector2 p_end_pos)
	{
		startTime = Time.time;

		start_pos = p_start_pos;
		end_pos = p_end_pos;

		// The distance is in normalized scroll units, so with speed 1 a pan from (0.5, 0.5) to
		// (0.8, 0.9) covers 0.5 and lasts 0.5 seconds.
		journeyLength = Vector3.Distance (start_pos, end_pos);

		is_trasition_started = true;
	}

	void manage_transitions ()
	{
		float distCovered = (Time.time - startTime) * speed;
		float fracJourney = Mathf.Min (distCovered / journeyLength, 1.0f);

		float current_parent_scale_value;
		// Level 1 means zooming out (scale 2.5 to 1.0); level 2 means zooming in (1.0 to 2.5).
		// Callers set the level the same frame they start the transition, before the next Update
		// reads it.
		if (current_map_level == 1) {
			current_parent_scale_value = (2.5f - fracJourney * 1.50f);
		} else {
			current_parent_scale_value = 1.0f + fracJourney * 1.50f;
		}

		// Scaling the map's parent zooms all markers together.
		main_map_image_obj.transform.parent.localScale = new Vector3 (current_parent_scale_value, current_parent_scale_value, current_parent_scale_value);

		Vector2 current_pos = Vector2.Lerp (start_pos, end_pos, fracJourney);
		map_scroll_rect.horizontalNormalizedPosition = current_pos.x;
		map_scroll_rect.verticalNormalizedPosition = current_pos.y;

		// Stops just short of 1 to absorb float error; the last frame already applied the full
		// target.
		if (fracJourney >= 0.999f) {
			is_trasition_started = false;
		}
	}

	public void first_location_selected (FlexiMapLocation p_comp)
	{
		if (p_comp.location_type == LocationType.main_location) {
			FlexiSeManager.play_menu_se (0);
			// Runs before start_transition, so the transition sees level 2 and zooms in.
			show_selected_group (p_comp.location_group_id);
			start_transition (new Vector2 (map_scroll_rect.horizontalNormalizedPosition, map_scroll_rect.verticalNormalizedPosition), new Vector2 (p_comp.zoom_h_pos, p_comp.zoom_v_pos));
		} else if (p_comp.location_type == LocationType.area_location) {
			FlexiSeManager.play_menu_se (0);
			_panel_description_comp.open_win (p_comp.stage_name);
		} else if (p_comp.location_type == LocationType.adventure) {
			gameObject.SendMessage ("goto_menu_adventure", SendMessageOptions.DontRequireReceiver);
		} else if (p_comp.location_type == LocationType.classic_mode) {
			_panel_stage_select_comp.open_win ();
		} else if (p_comp.location_type == LocationType.multiplayer_mode) {
			gameObject.SendMessage ("goto_multiplayer_menu", SendMessageOptions.DontRequireReceiver);
		} else if (p_comp.location_type == LocationType.human_base) {
			// On OK the dialog calls back by name, so "goto_ghq_stage" must match the method
			// below.
			FlexiDialogManager.SP.yes_no_dialog.set_info_and_show ("Are you sure you want to go this location?", "OK", "CANCEL", gameObject, "goto_ghq_stage");
		}
	}

	void goto_ghq_stage ()
	{
		GameStage game_stage = GameStage.GetGameStage ("ghq");
		// Mode and round-time settings are stored before the loading scene reads them.
		FlexiGameMode.SetGemeMode (FlexiGameMode.LOCAL_ADVENTURE, game_stage);
		GameParams.ROUND_TIME_MODE = FlexiGameMode.GetRoundTimeMode (game_stage.game_mode);
		GameParams.MULTI_ROUND_TIME = game_stage.round_time;
		Application.LoadLevel ("loading");
	}

	void show_selected_group (int location_group_id)
	{
		current_map_level = 2;
		button_zoom_back.SetActive (true);
	
		foreach (FlexiMapLocation this_comp in location_comps) {
			// Top-level and special markers are hidden; only level-2 markers of the chosen group
			// appear.
			if (this_comp.location_level == 1 || this_comp.is_special_localtion ()) {
				if (this_comp != null)
					this_comp.gameObject.SetActive (false);
			}

			if (this_comp.location_level == 2 && this_comp.location_group_id == location_group_id) {
				if (this_comp != null)
					this_comp.gameObject.SetActive (true);
			}
		}
	}

	public void back_to_first_location ()
	{
		current_map_level = 1;
		button_zoom_back.SetActive (false);

		foreach (FlexiMapLocation this_comp in location_comps) {
			if (this_comp.location_level == 1 || this_comp.is_special_localtion ()) {
				if (this_comp)
					this_comp.gameObject.SetActive (true);
			}
			if (this_comp.location_level == 2) {
				if (this_comp)
					this_comp.gameObject.SetActive (false);
			}
		}
	}

	public void push_back_to_first_button ()
	{
		FlexiSeManager.play_menu_se (0);
		// back_to_first_location sets level 1 right after, so this transition zooms out to the
		// centre.
		start_transition (new Vector2 (map_scroll_rect.horizontalNormalizedPosition, map_scroll_rect.verticalNormalizedPosition), new Vector2 (0.5f, 0.5f));
		back_to_first_location ();
	}

	public void open_shop_panel ()
	{
		FlexiSeManager.play_menu_se (0);
		FlexiLevelManager.SP.hide_level_panel ();
		FlexiItemShopUI.SP.gameObject.SetActive (true);
		FlexiItemShopUI.SP.open_win ();
	}

	/// <summary>
	/// Same as open_shop_panel but with no sound, and it jumps to the gem tab.
	/// </summary>
	public void open_gem_shop_panel_directly ()
	{
		FlexiLevelManager.SP.hide_level_panel ();
		FlexiItemShopUI.SP.gameObject.SetActive (true);
		FlexiItemShopUI.SP.open_win ();
		FlexiItemShopUI.SP.show_gem_shop_panel ();
	}
}
