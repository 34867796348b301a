// The game's MineGameController: the match's end (game over, its stored result, the result screen, back to the world map) and the HUD's hit, damage, no-ammo and general messages.
using UnityEngine;
using UnityEngine.UI;

public class MineGameController : MonoBehaviour {

	public static MineGameController SP;

	// Set once the match has ended; enemies stop thinking (FlexiCharaController).
	public static bool is_game_over;

	// The crosshair's height on the HUD; the damage arrows circle around it (damage_arrow).
	public static float c_hair_y;

	public GameObject cross_hair_obj;

	// General messages: a FlexiGeneralMes prefab shown under general_mes_root, one at a time, with
	// general_mes_effect_prefab spawned beside it when asked.
	public GameObject general_mes_prefab;
	public GameObject general_mes_root;
	public GameObject general_mes_effect_prefab;

	// Objects that hide themselves after a moment (hf_auto_inactive): the hit marker, the damage
	// flash and the no-ammo message.
	public GameObject hit_signal_obj;
	public GameObject damaged_obj;
	public GameObject no_ammo_obj;

	// The game over title; the result (the scoreboard) follows after result_delay seconds.
	public GameObject game_over_obj;
	public Text game_over_label;
	public float result_delay = 3f;

	// A dedicated server shows its result this long, then goes on to its next round.
	public float next_round_delay = 10f;

	// the beep of the last three seconds of the ready countdown
	public AudioClip count_sound;

	AudioSource audio_comp;

	void Awake() {
		SP = this;
		is_game_over = false;
		c_hair_y = cross_hair_obj.transform.localPosition.y;
		audio_comp = GetComponent<AudioSource>();
	}

	public static void disp_hit_signal() {
		show_again(SP.hit_signal_obj);
	}

	public void damaged() {
		show_again(damaged_obj);
	}

	public void disp_no_ammo() {
		show_again(no_ammo_obj);
	}

	// Switching off first restarts the object's own hide timer.
	static void show_again(GameObject p_obj) {
		p_obj.SetActive(false);
		p_obj.SetActive(true);
	}

	public void show_general_message(string p_mes, float p_fade_time, bool p_is_type_writer, bool p_is_flickering = true, bool p_is_spawn_effect = false) {
		foreach (Transform old in general_mes_root.transform) {
			Destroy(old.gameObject);
		}
		GameObject obj = Instantiate(general_mes_prefab, general_mes_root.transform, false);
		obj.GetComponent<FlexiGeneralMes>().set_info(p_mes, p_fade_time, p_is_type_writer, p_is_flickering);
		if (p_is_spawn_effect) {
			Instantiate(general_mes_effect_prefab, general_mes_root.transform, false);
		}
	}

	void play_321_sound() {
		audio_comp.clip = count_sound;
		audio_comp.Play();
	}

	/// <summary>
	/// Ends the match once; later calls do nothing.
	/// </summary>
	public void GameOver2() {
		if (is_game_over) {
			return;
		}
		GameOver();
	}

	/// <summary>
	/// Stores what the match adds to the saved data (the stats screen's totals and bests, the
	/// stage's best score, the weapon and zombie kill counts), pays the achievements it reached and
	/// saves.
	/// </summary>
	public void GameOver() {
		is_game_over = true;
		Debug.Log("[GameOver] store result");

		FlexiScoreManager.SP.store_weapon_kills();
		FlexiScoreManager.SP.store_zombie_kills();

		// A dedicated server has no player of its own.
		FPSPlayerNodeFm me = FPSPlayerNodeFm.get_local_entry();
		if (me != null) {
			int score = me.calc_score();
			add_data("data_total_score", score);
			best_data("data_best_score", score);
			best_data(FmStatSharp.current_game_stage.name + "_bscr", score);
			if (FlexiGameMode.is_pvp_mode()) {
				add_data("pvp_kills", (int)me.kills);
				add_data("dm_kills", FlexiScoreManager.SP.dm_kills);
				add_data("tdm_kills", FlexiScoreManager.SP.tdm_kills);
				add_data("pvp_mathches", 1);
				if (FlexiGameMode.current_rule_game_mode == FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH
				    && FlexiScoreManager.SP.get_team_won() == me.team_id) {
					add_data("tdm_wins", 1);
				}
			} else {
				add_data("data_total_zombies", (int)me.zombie_kills);
				// The team score of a networked co-op match.
				if (!FlexiNetworkManager.is_local_game()) {
					add_data("data_total_team_score", FlexiScoreManager.SP.all_team_score);
					best_data("data_best_team_score", FlexiScoreManager.SP.all_team_score);
				}
			}
		}

		flexi_achievement.check_achieved_by_type(flexi_achievement_data.IK_KILL_COUNTER_TYPE);
		flexi_achievement.check_achieved_by_type(flexi_achievement_data.IK_WEAPON_LOAD_COUNTER_TYPE);
		flexi_achievement.check_achieved_by_type(flexi_achievement_data.IK_RANK_TYPE);
		flexi_achievement.check_achieved_by_type(flexi_achievement_data.IK_WEAPON_ZKILL_COUNTER_TYPE);
		flexi_achievement.check_achieved_by_type(flexi_achievement_data.IK_WEAPON_COLLECT_TYPE);

		FlexiDataManager.exec_save_data();
	}

	static void add_data(string p_key, int p_value) {
		FlexiDataManager.write_data(p_key, FlexiDataManager.road_int(p_key, 0) + p_value);
	}

	static void best_data(string p_key, int p_value) {
		if (p_value > FlexiDataManager.road_int(p_key, 0)) {
			FlexiDataManager.write_data(p_key, p_value);
		}
	}

	public void show_game_over() {
		show_game_title("GAME OVER");
	}

	/// <summary>
	/// The operation is accomplished: a level chosen on the world map is stored as cleared. Its
	/// first clear (the one paid the FIRST CLEAR reward) raises the player's rank by one.
	/// </summary>
	public void show_game_success() {
		FmStatSharp.is_mission_success = true;
		if (FmStatSharp.current_game_stage.current_game_stage_level != null) {
			if (!FmStatSharp.current_game_stage.current_game_stage_level.is_already_cleared()) {
				FlexiDataManager.increment_player_rank();
			}
			FmStatSharp.current_game_stage.current_game_stage_level.StoreLevelStat(GameStageLevel.LEVEL_STAT_CLEARED);
		}
		show_game_title("MISSION SUCCESS");
	}

	public void show_game_victory() {
		show_game_title("VICTORY");
	}

	public void show_game_defeat() {
		show_game_title("DEFEAT");
	}

	public void show_game_draw() {
		show_game_title("DRAW");
	}

	void show_game_title(string p_title) {
		game_over_label.text = p_title;
		game_over_obj.SetActive(true);
		if (!IsInvoking("GoToResult")) {
			Invoke("GoToResult", result_delay);
		}
	}

	/// <summary>
	/// The match is over (also when the server is lost): its scoreboard is the result, and the
	/// cursor is freed for the result's buttons. A dedicated server, which nobody plays, goes on by itself.
	/// </summary>
	public void GoToResult() {
		GameOver2();
		FlexiScoreManager.SP.show_score_board();
		vp_FPSPlayer.SP.unlock_cursor();
		if (FmStatSharp.is_dedicated && !IsInvoking("GoToNextRound")) {
			Invoke("GoToNextRound", next_round_delay);
		}
	}

	/// <summary>
	/// The dedicated server's next round (on the next map with map rotation on): its menu controller's
	/// goto_menu_home closes the session and boots the server again in menu_dedicated_server.
	/// </summary>
	void GoToNextRound() {
		MultiplayerMenuCs.rotate_map();
		SendMessage("goto_menu_home");
	}

	/// <summary>
	/// Leaves the match for the world map, closing any network session first.
	/// </summary>
	public void GoToMenuMap() {
		FlexiNetworkManager.shutdown_network();
		Application.LoadLevel("menu_map");
	}
}
