/*
 * Shows an in-game chat log that hides itself after a timeout, and opens a text field for typing
 * messages. Incoming messages go to output_chat_log, which colours the sender name and passes the
 * line to add_log; add_log appends it and restarts the hide timer. Pressing B calls start_input,
 * which opens the field and, off mobile, freezes player movement. finish_input sends the text
 * unless the edit was cancelled, then restores both. SP holds the last instance to run Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiChatManager : MonoBehaviour {

	public static FlexiChatManager SP;

	FlexiTextLogs logs_comp;
	public InputField input_comp;
	public GameObject contents_obj;
	public GameObject team_label_obj;

	float fade_time;
	float text_fade_time = 8.0f;

	bool is_input;
	bool is_team_chat;

	//--------------
	void Awake(){
		SP = this;
		logs_comp = this.GetComponent<FlexiTextLogs> ();
	}

	//---
	void Start () {		
		input_comp.gameObject.SetActive (false);
		is_input = false;
		hide_text_list ();

		team_label_obj.SetActive (false);
	}

	//--
	void Update () {
		// The countdown pauses while typing, so the log stays up during input and resumes from its
		// remaining time afterwards.
		if ((is_input == false) && (fade_time > 0.0f)) {
			fade_time -= Time.deltaTime;
			if (fade_time <= 0.0f) {
				hide_text_list ();
			}
		}

		if ((is_input == false) && Input.GetKeyDown (KeyCode.B)) {
			start_input ();
		}
	}

	//----
	public void output_chat_log(string p_name, string p_str, int p_team_id, int p_np){
		// A team id of -1 marks a message to everyone. Any other id is a team message, shown only
		// when it matches the local player's team and dropped otherwise.
		if (p_team_id == -1) {
			if (FlexiGameMode.is_team_base_pvp_mode ()) {
				if (FPSPlayerNodeFm.is_enemy_team (p_np)) {
					add_log (string.Format ("<color=red>{0}</color> : {1}", p_name, p_str));
				} else {
					add_log (string.Format ("<color=lime>{0}</color> : {1}", p_name, p_str));
				}
			} else if (FlexiGameMode.current_rule_game_mode == 2) {
				if (FlexiNetworkManager.get_default_owner () == p_np) {
					add_log (string.Format ("<color=lime>{0}</color> : {1}", p_name, p_str));
				} else {
					add_log (string.Format ("<color=red>{0}</color> : {1}", p_name, p_str));
				}
			} else {
				add_log (string.Format ("<color=lime>{0}</color> : {1}", p_name, p_str));
			}
		} else {
			if (p_team_id == FPSPlayerNodeFm.get_my_team_id ()) {
				add_log (string.Format ("<color=lime>(team){0}</color> : {1}", p_name, p_str));
			}
		}
	}

	//---
	public void add_log(string p_text){
		logs_comp.add_log (p_text);

		show_text_list();
	}

	//---
	public void show_text_list () {
		contents_obj.SetActive (true);
		fade_time = text_fade_time;
	}
	//---
	public void hide_text_list () {
		contents_obj.SetActive (false);
		fade_time = 0.0f;
	}

	//----
	public void start_input (bool p_is_team = false) {
		is_team_chat = p_is_team;
		if (is_team_chat) {
			team_label_obj.SetActive (true);
		}


		is_input = true;

		// Movement is frozen only off mobile, and finish_input releases it under the same check,
		// so the two must stay paired.
		if (FmStatSharp.isMobile == false) {
			FmStatSharp.is_player_no_move = true;
		}
	
		show_text_list ();
		input_comp.gameObject.SetActive(true);
		input_comp.ActivateInputField();
	}

	public void submit_input () {
		int team_id;
		if (is_team_chat) {
			team_id = FPSPlayerNodeFm.get_my_team_id ();
		} else {
			team_id = -1;
		}

		FlexiMineController.SP.send_chat_mes (input_comp.text, team_id);

	}

	public void finish_input () {
		// Cancelled text is discarded without being sent.
		if (input_comp.wasCanceled == false) {
			submit_input ();
		}

		input_comp.text = string.Empty;
		input_comp.DeactivateInputField();

		is_input = false;
		if (FmStatSharp.isMobile == false) {
			FmStatSharp.is_player_no_move = false;
		}

		input_comp.gameObject.SetActive (false);

		team_label_obj.SetActive (false);
	}

}
