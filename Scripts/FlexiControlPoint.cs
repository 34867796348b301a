/*
 * Runs one capture zone in a team match: players entering and leaving its trigger change per-team
 * counts, and the count difference moves a signed progress value between -100 and +100. Only the
 * side where FlexiNetworkManager.is_client() is false advances progress and decides capture and
 * neutralizing. Progress, owner and leading team are SyncVars whose hooks both store the value and
 * redraw the attached Target, so one set of hooks updates the display on every peer. Score changes
 * are added on the server, and an RPC shows the award to the scoring team's players who are
 * focused on this zone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine.Networking;

public class FlexiControlPoint : NetworkBehaviour {

	/// <summary>
	/// Taken in Awake; every display change goes through it.
	/// </summary>
	Target target_comp;

	// The players counted in by OnTriggerEnter; only they are counted out again.
	HashSet<Collider> counted_players = new HashSet<Collider>();

	/// <summary>
	/// In this networking layer a SyncVar hook receives the new value and must store it itself,
	/// which is why every set_* method assigns its field.
	/// </summary>
	[SyncVar(hook="set_cp_id")]
	int cp_id;

	[SyncVar(hook="set_control_progress")]
	public float control_progress ;

	[SyncVar(hook="set_control_team_id")]
	public int control_team_id = -1;

	[SyncVar(hook="set_progress_team_id")]
	public int progress_team_id = -1;

	/// <summary>
	/// Players of team 1 and team 2 now inside the trigger, kept only by the trigger handlers on
	/// the server.
	/// </summary>
	public int a_player_cnt;
	public int b_player_cnt;


	void Awake()
	{
		target_comp = this.gameObject.GetComponent<Target>();
	}

	void Start()
	{
		FlexiScoreManager.SP.add_control_point_list(this);
		refresh_all_disp();
	}
	public static void refresh_all_control_points()
	{
		GameObject[] control_points = GameObject.FindGameObjectsWithTag("control_point");
		foreach(GameObject p in control_points)
		{
			FlexiControlPoint cp = p.GetComponent<FlexiControlPoint>();
			cp.refresh_all_disp();
		}
	}

	/// <summary>
	/// Pushes the current values back through the hooks so the Target shows the synced state, for
	/// example right after Start.
	/// </summary>
	public void refresh_all_disp()
	{
		set_cp_id(cp_id);
		set_control_progress(control_progress);
		set_control_team_id(control_team_id);
		set_progress_team_id(progress_team_id);
	}
	/// <summary>
	/// Sets neutral owner, no leading team and zero progress through the hooks; on the server these
	/// writes are also synced.
	/// </summary>
	public void reset_control_point()
	{
		set_control_team_id(-1);
		set_progress_team_id(-1);
		set_control_progress(0f);
	}

	public void set_cp_id(int p_cp_id)
	{
		cp_id = p_cp_id;
		target_comp.set_target_level_text(FlexiStrUtil.ExcelColumnFromNumber(cp_id));
	}

	public int get_cp_id()
	{
		return cp_id;
	}

	/// <summary>
	/// Each owner change also makes the score manager recount the zones.
	/// </summary>
	public void set_control_team_id(int p_team_id)
	{
		control_team_id = p_team_id;
		target_comp.set_control_color(get_team_color(control_team_id));

		FlexiScoreManager.SP.refresh_control_point_count();
	}

	public void set_progress_team_id(int p_team_id)
	{
		progress_team_id = p_team_id;
		target_comp.set_progress_color(get_team_color(progress_team_id));
	}

	public Color get_current_progress_team_color()
	{
		return get_team_color(progress_team_id);
	}
	/// <summary>
	/// Colors are relative to the local viewer: -1 or 0 is yellow, the viewer's own team green, any
	/// other team red.
	/// </summary>
	static Color get_team_color(int p_team_id)
	{
		if(p_team_id == -1 || p_team_id == 0)return Color.yellow;
		int my_team = FPSPlayerNodeFm.get_my_team_id();
		if(p_team_id == my_team)return Color.green;
		return Color.red;
	}

	void Update()
	{
		// Clients skip the simulation; they only receive its results through the SyncVars.
		if(FlexiNetworkManager.is_client())return;

		manage_control_progress();
	}
	void manage_control_progress()
	{
		if(!FlexiGameController.SP.is_pvp_countdown_started)return;

		// Equal counts, including an empty zone, freeze progress where it is.
		if(a_player_cnt != b_player_cnt)
		{
			control_progress = Mathf.Clamp( control_progress + get_progress_speed(), -100, 100);

			// Ownership is decided from the new progress before the leading team and the display
			// are updated.
			manage_control_team_id();
			manage_progress_team_id();

			refresh_control_progress();
		}
	}

	float get_progress_speed()
	{
		float speed;
		// Per second, progress moves ten units per extra player: with 2 players of team 1 and 1 of
		// team 2 it rises by 10 each second, so a capture from 0 takes 10 seconds.
		speed = (a_player_cnt - b_player_cnt) * Time.deltaTime * 10;

		return speed;
	}

	void set_control_progress(float p_progress)
	{
		control_progress = p_progress;
		refresh_control_progress();
	}

	void refresh_control_progress()
	{
		target_comp.set_target_health(get_current_progress_rate());
	}

	public float get_current_progress_rate()
	{
		// The display shows only how far from neutral the zone is: -50 and +50 both give 0.5.
		return Mathf.Abs(control_progress/100);
	}

	void manage_control_team_id()
	{
		// A team captures only at an end of the range. A held zone turns neutral once progress
		// crosses zero, and the neutralizing team gets the score, added here on the server once.
		if(control_team_id != 1 && control_progress >= 99.99f)
		{
			set_control_team_id(1);
			FlexiScoreManager.SP.add_team_score(1, 10);
			RpcGiveControlScore(1, 1);
		}
		else if(control_team_id != 2 && control_progress <= -99.99f)
		{
			set_control_team_id(2);
			FlexiScoreManager.SP.add_team_score(2, 10);
			RpcGiveControlScore(2, 2);
		}
		else if(control_team_id == 1 && control_progress < 0f)
		{
			set_control_team_id(-1);
			FlexiScoreManager.SP.add_team_score(2, 10);
			RpcGiveControlScore(2, -1);
		}
		else if(control_team_id == 2 && control_progress > 0f)
		{
			set_control_team_id(-1);
			FlexiScoreManager.SP.add_team_score(1, 10);
			RpcGiveControlScore(1, -1);
		}
	}

	[ClientRpc]
	void RpcGiveControlScore(int p_score_get_team_id, int p_current_control_team_id)
	{
		if (HandOff(nameof(RpcGiveControlScore), p_score_get_team_id, p_current_control_team_id)) return;
		// Only players of the scoring team, and only those whose UI focus is this zone, see the
		// award.
		if(FPSPlayerNodeFm.get_my_team_id() != p_score_get_team_id) return;
		if(!flexi_game_ui_cs.SP.is_local_player_focus_this_control_point(cp_id)) return;

		// A control id of -1 means the zone was neutralized rather than captured.
		if(p_current_control_team_id == -1)
		{
			FlexiScoreManager.SP.show_area_control_score("AREA NEUTRAIZE", 10);
		}
		else
		{
			FlexiScoreManager.SP.show_area_control_score("AREA CONTROL", 10);
		}
		if(FlexiNetworkManager.is_server())
		{
			FlexiScoreManager.SP.send_other_score_to_client(FlexiNetworkManager.get_default_owner(), 10);
		}
		else if(FlexiNetworkManager.is_client())
		{
			FlexiScoreManager.SP.send_ohter_score_to_server(FlexiNetworkManager.get_default_owner(), 10);
		}
			
	}

	void manage_progress_team_id()
	{
		// The leading team follows the sign of progress; at exactly zero it keeps its last value.
		if(progress_team_id != 1 && control_progress > 0f)
		{
			set_progress_team_id(1);
		}
		else if(progress_team_id != 2 && control_progress < 0f)
		{
			set_progress_team_id(2);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!FlexiGameController.SP.is_pvp_countdown_started)return;

		vp_FPSPlayer player_coll = other.gameObject.GetComponent<vp_FPSPlayer>();
		if(player_coll != null)
		{//自分
			//show the name of the control point (for ui)
			flexi_game_ui_cs.SP.set_focus_control_point(this);

			//if this is server, change the progress by self.
			if(FlexiNetworkManager.is_server())
			{
				add_team_player(player_coll.self_mesh_comp.get_player_team_id());
				// Recording the collider lets OnTriggerExit count out only players who were
				// counted in, for example not those who entered before the countdown started.
				counted_players.Add(other);
			}
			return;
		}

		if(FlexiNetworkManager.is_client())return;// clientの場合は、他人の処理は行わない
		//他プレイヤー
		OtherPlayerController other_player = other.gameObject.GetComponent<OtherPlayerController>();
		if(other_player != null)
		{
			//	add number
			add_team_player(other_player.get_player_team_id());
			counted_players.Add(other);
			return;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(!FlexiGameController.SP.is_pvp_countdown_started)return;

		
		vp_FPSPlayer player_coll = other.gameObject.GetComponent<vp_FPSPlayer>();
		if(player_coll != null)
		{//自分
			flexi_game_ui_cs.SP.hide_control_progress_message();
			//remove number
			//clientは計算しないので、serverのみで
			if(FlexiNetworkManager.is_server() && counted_players.Remove(other))
			{
				remove_team_player(player_coll.self_mesh_comp.get_player_team_id());
			}
			return;
		}

		if(FlexiNetworkManager.is_client())return;// clientの場合は、他人の処理は行わない
		//他プレイヤー
		OtherPlayerController other_player = other.gameObject.GetComponent<OtherPlayerController>();
		if(other_player != null && counted_players.Remove(other))
		{
			//remove number
			remove_team_player(other_player.get_player_team_id());
			return;
		}
	}

	/// <summary>
	/// Team ids other than 1 and 2 change no count.
	/// </summary>
	void add_team_player(int p_team_id)
	{
		if(p_team_id == 1)
		{
			a_player_cnt++;
		}
		else if(p_team_id == 2)
		{
			b_player_cnt++;
		}
	}
	void remove_team_player(int p_team_id)
	{
		if(p_team_id == 1)
		{
			a_player_cnt--;
		}
		else if(p_team_id == 2)
		{
			b_player_cnt--;
		}
	}
}
