/*
 * Runs one match scene, local or networked, and holds its shared state. Awake resets static game
 * state, registers the paired server and client message handlers, and adds the local player to the
 * shared roster FPSPlayerNodeFm.playerList. Start then builds the world and picks the opening
 * phase. Each frame, Update drives respawns and key input, and LateUpdate drives the ready
 * countdown, the round clock and game over. Network changes follow one pattern: a client sends a
 * request, the server applies it through the matching rpc_/exec_ method and relays it with a
 * paired message id, and each client's handler calls that same method. Players are matched in the
 * roster by connection id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using static FlexiRemoteMsg;
using UnityEngine.Networking;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A scene singleton: other scripts and the static helpers below reach it through SP, which Awake
/// assigns. The instance whose Awake ran last wins.
/// </summary>
public class FlexiMineController : MonoBehaviour
{
	public static FlexiMineController SP;

	public GameObject i_prefabEditBlock;
	public GameObject block_shooter_obj;
	vp_FPSShooter block_shooter_comp;

	public GameObject score_root_obj;

	public GameObject kill_log_win_obj;

	public GameObject player_health_obj;

	public Text round_time_label_comp;
	/// <summary>
	/// Static round clock. It counts down from GameParams.MULTI_ROUND_TIME, or counts up from zero
	/// when ROUND_TIME_MODE is 2. Only the authority advances it, and the server broadcasts it once
	/// a second.
	/// </summary>
	public static float round_time;

	/// <summary>
	/// Starts at 1 when this process has its own player and at 0 on a dedicated server.
	/// OnPlayerConnected increments it to decide when the ticket pool grows.
	/// </summary>
	int connected_player_count;

	/// <summary>
	/// Counts down once is_finished is set. The game-over step fires only on the frame it crosses
	/// zero.
	/// </summary>
	float time_from_finish; 
	bool is_finished;

	/// <summary>
	/// Set once the respawn request has gone out at one second left, so check_respawn sends it only
	/// once per death. Cleared when the countdown reaches zero.
	/// </summary>
	bool is_waiting_respawn_start;

	/// <summary>
	/// Seconds since the last one-second tick in LateUpdate. That tick drives the server's time
	/// sync and the label refresh.
	/// </summary>
	float last_t_sync_time;

	public string playerName = string.Empty;
	/// <summary>
	/// When true in count-up mode, manage_round_time stops advancing round_time.
	/// </summary>
	bool is_my_finish;

	public GameObject hand_camera;
	public GameObject map_camera;

	/// <summary>
	/// Makes the map scan in LateUpdate run once, after the first world load.
	/// </summary>
	private bool is_first_scan_done;
	float titan_spawn_time = 60f;

	/// <summary>
	/// True only on the LateUpdate frame of a one-second tick. Time labels are therefore rewritten
	/// once a second rather than every frame.
	/// </summary>
	private bool is_update_time_text;

	int pf_sirst_swawn_offset_index;
	/// <summary>
	/// Seconds left until respawn. Each death sets it to 10, and check_respawn decrements it.
	/// </summary>
	private float current_respawn_time;

	/// <summary>
	/// Shared life pool. Start sets it to 20. Each qualifying death in rpc_dead removes 10, and
	/// joins number 5 to 8 each add 10. At zero or below, the server ends the match. Example: 20
	/// minus two deaths gives 0, which is game over.
	/// </summary>
	int team_ticket = 50;

	public bool is_game_over;
	/// <summary>
	/// Latch so that only one game-over broadcast (send_game_over or send_win_lose_score) goes out
	/// per match. Several triggers can fire it: timeout, tickets, satellites, an empty server.
	/// </summary>
	bool is_game_over_sent;

	/// <summary>
	/// Values carried in GameOverMsg.game_over_mes. rpc_game_over uses them to choose the result
	/// screen, and any other value falls back to the plain game-over screen.
	/// </summary>
	public const int GAME_OVER_MESSAGE_AUTO = 0;
	public const int GAME_OVER_MESSAGE_SUCCESS = 1;
	public const int GAME_OVER_MESSAGE_VICTORY = 2;
	public const int GAME_OVER_MESSAGE_DEFEAT = 3;
	public const int GAME_OVER_MESSAGE_DRAW = 4;

	/// <summary>
	/// Looks up the classic stage for the selected map index and sets it as the stage of the
	/// current multiplayer mode. An index outside CLLASIC_STAGES throws on the array access.
	/// </summary>
	public static void load_game_stage_from_map_index()
	{
		GameStage g_s = GameStage.GetGameStage(GameStage.CLLASIC_STAGES[FlexiMultiPlayerUtil.selected_map_index]);
		FlexiGameMode.SetGemeMode(FlexiGameMode.current_multi_mode, g_s);
	}

	void Awake()
	{
		// Handlers are registered only in networked games. The server ids pair with client ids:
		// 206 is answered with 207, 219 with 220, 246 with 247, 248 with 249, 253 with 254, and
		// 255 is answered with 205.
		if (!FlexiNetworkManager.is_local_game ()) {
			NetworkServer.RegisterHandler(212, command_rev_ready);
			NetworkServer.RegisterHandler(214, command_rpc_dead);
			NetworkServer.RegisterHandler(216, command_client_respawn);
			NetworkServer.RegisterHandler(255, command_reply_player_list);
			NetworkServer.RegisterHandler(206, command_tell_our_name);
			NetworkServer.RegisterHandler(219, command_rpc_chat_mes);
			NetworkServer.RegisterHandler(246, ExecSyncRiders);
			NetworkServer.RegisterHandler(248, ManageChangeSeat);
			NetworkServer.RegisterHandler(253, command_player_info_changed);
			// The client-side handlers, which apply the server's broadcasts, are added only when
			// is_client() reports this process as a client.
			if (FlexiNetworkManager.is_client ()) {
				FlexiNetworkManager.SP.client.RegisterHandler (205, receive_player_list);
				FlexiNetworkManager.SP.client.RegisterHandler (211, client_sync_time);
				FlexiNetworkManager.SP.client.RegisterHandler (213, client_game_over);
				FlexiNetworkManager.SP.client.RegisterHandler (215, client_rpc_chg_ticket);
				FlexiNetworkManager.SP.client.RegisterHandler (217, client_rpc_respawn);
				FlexiNetworkManager.SP.client.RegisterHandler (226, set_player_team);
				FlexiNetworkManager.SP.client.RegisterHandler (227, exec_unlock);
				FlexiNetworkManager.SP.client.RegisterHandler (228, exec_reset_all_players);
				FlexiNetworkManager.SP.client.RegisterHandler (229, client_start_pvp_countdown);
				FlexiNetworkManager.SP.client.RegisterHandler (230, client_sync_game_stats);
				FlexiNetworkManager.SP.client.RegisterHandler (232, client_sync_player_view_id);
				FlexiNetworkManager.SP.client.RegisterHandler (251, client_general_message);
				FlexiNetworkManager.SP.client.RegisterHandler (252, client_pvp_players_count);
				FlexiNetworkManager.SP.client.RegisterHandler (224, client_remove_player_name);
				FlexiNetworkManager.SP.client.RegisterHandler (259, client_win_lose_score);
				FlexiNetworkManager.SP.client.RegisterHandler (207, client_tell_our_name);
				FlexiNetworkManager.SP.client.RegisterHandler (220, client_rpc_chat_mes);
				FlexiNetworkManager.SP.client.RegisterHandler (247, ExecRiderInfo);
				FlexiNetworkManager.SP.client.RegisterHandler (249, ExecChangeSeat);
				FlexiNetworkManager.SP.client.RegisterHandler (254, client_player_info_changed);
			}
		}

		FmStatSharp.check_platform ();

		// Falls back to the "test" stage so that Start can still read
		// current_game_stage.z_interval.
		if (FmStatSharp.current_game_stage == null) {
			FmStatSharp.current_game_stage = GameStage.GetGameStage ("test");
		}

		SP = this;

		// Prepares the shared roster before TellOurName at the end of Awake adds the local player
		// to it.
		FPSPlayerNodeFm.init_player_list ();

		is_game_over = false;
		FmStatSharp.is_force_disconnect = false;
		FmStatSharp.game_play_time = 0f;
		titan_spawn_time = 5f;

		ChunkMaker.pub_digit = 0;

		FmStatSharp.is_mission_success = false;
		FmStatSharp.block_mode = 0;
		ChunkMaker.init_chunk_static_vals (MyWorld.CHUNKSZ);

		BulletMes.init_pool ();

		flexi_block_util.load_block_data ();

		FlexiSettingController.load_button_setting ();

		// Fresh kill tables for each scene, so counts from an earlier match are not carried over.
		FlexiScoreManager.weapon_kills_dic = new Dictionary<int, int> ();
		FlexiScoreManager.zombie_kills_dic = new Dictionary<int, int> ();
		ShopItem.exe_pool ();
		ZombieInfo.exe_pool ();

		DataController.load_all_data();

		// Skin indices for the local player. check_player_team_skin reads element 6 and may
		// replace the whole array.
		FmStatSharp.player_skin_ind = ShopItem.GetSkinInd();

		// The frame-rate cap applies only when this process is not a dedicated server.
		if (!FmStatSharp.is_dedicated) {
			Application.targetFrameRate = 60;
		}

		if (FlexiNetworkManager.is_local_game ())
			FmStatSharp.is_local_game = true;
		else
			FmStatSharp.is_local_game = false;

		// Saved name, defaulting to "Player", cut to 10 characters. A 14-character name keeps only
		// its first 10.
		playerName = FlexiDataManager.road_string ("PlayerName", "Player");
		if (playerName.Length > 10)
			playerName = playerName.Substring (0, 10);
		player_health_obj.SendMessage ("set_player_name", playerName, SendMessageOptions.DontRequireReceiver);
		player_health_obj.SendMessage ("set_player_color", Color.green, SendMessageOptions.DontRequireReceiver);

		// Local games and non-dedicated hosts register their own player directly, with no 206/207
		// round trip. A host first fixes its own connection id to 0.
		if ((FlexiNetworkManager.is_local_game()) ||
			(!FmStatSharp.is_dedicated && FlexiNetworkManager.is_server())) {
			if (FlexiNetworkManager.is_server()) {
				FlexiNetworkManager.set_self_conn_id (0);
			}
			TellOurName (playerName, FlexiNetworkManager.get_default_owner ());
		}
	}

	/// <summary>
	/// Resets the round, spawn and score state for the match, and builds the world on the authority
	/// side. It also chooses the opening phase: edit mode and rule mode 4 hide the ready screen,
	/// and PvP enters the waiting lobby. It needs the roster entry Awake created for the local
	/// player.
	/// </summary>
	void Start ()
	{
		if (FlexiNetworkManager.is_server()) {
			FlexiNetworkManager.SP.server_local_player_connected ();
		}

		// On a non-client (server or local game), the local player gets a team now. Remote players
		// get theirs later, in TellOurName, when their name arrives.
		if (!FlexiNetworkManager.is_client ()) {
			FPSPlayerNodeFm node = FPSPlayerNodeFm.get_player_by_np (FlexiNetworkManager.get_default_owner ());
			set_balanced_team_id (node);
		}

		FlexiGameController.passed_time = 0f;
		FlexiObjectSpawn.SP.zombie_time_counter = 0f;

		FlexiObjectSpawn.game_level = 0;
		// Ready phase length: 83 seconds in networked games and 60 in local ones. PvP later
		// overrides it to 10 in start_pvp_waiting.
		if (!FlexiNetworkManager.is_local_game ()) {
			FlexiGameController.ready_time = 83f;
		} else {
			FlexiGameController.ready_time = 60f;
		}

		// Count-up mode (2) starts the clock at zero, and the other modes start it at the
		// configured round length.
		if (GameParams.ROUND_TIME_MODE == 2)
			round_time = 0;
		else
			round_time = GameParams.MULTI_ROUND_TIME;

		FlexiObjectSpawn.SP.zombie_interval_time = FmStatSharp.current_game_stage.z_interval;

		FlexiCharaController.exist_zombies_num = 0;
		FlexiCharaController.refresh_zombie_objs ();

		// Overrides the field's initial 50. The UI is set to the same 20 below.
		team_ticket = 20;
		FlexiScoreManager.team_destroy_points = 0;

		if (FmStatSharp.is_dedicated) {
			connected_player_count = 0;
		} else {
			connected_player_count = 1;
		}

		FlexiGameController.need_scan = true;
		FlexiGameController.last_map_scan_time = 0f;

		UserPlayer.local_player = new UserPlayer();

		FlexiGameController.SP.ready_time_label_comp.text = FlexiStrUtil.get_count_down_text (FlexiGameController.ready_time);
		if (GameParams.ROUND_TIME_MODE == 2)
			round_time_label_comp.text = FlexiStrUtil.get_time_text (round_time);
		else
			round_time_label_comp.text = FlexiStrUtil.get_time_text (round_time);

		ui_team_scores.SP.set_team_ticket (20);

		// Edit mode turns off zombie generation, turns falling on, uses the edit-map chunk limits
		// and makes the shooter fire edit blocks instead of its usual projectile.
		if (FmStatSharp.is_edit_mode) {
			FlexiGameController.SP.is_gene_zombie = false;
			vp_FPSCamera.SP.set_fall (true);

			MyWorld.CHUNKMAX = FmStatManager.map_edit_chunk_wsize;
			MyWorld.CHUNKVMAX = FmStatManager.map_edit_chunk_vsize;

			block_shooter_comp = block_shooter_obj.GetComponent<vp_FPSShooter> ();
			block_shooter_comp.ProjectilePrefab = i_prefabEditBlock;
		} else {
			if (FlexiGameMode.current_rule_game_mode == 4) {
				FlexiGameController.SP.is_gene_zombie = false;
			}
			vp_FPSCamera.SP.set_fall (false);
		}
		ui_team_scores.SP.set_team_scores_disp ();

		// Sentry ammo is magazine size times number of magazines. For example, 30 rounds and 4
		// magazines give 120.
		FmStatSharp.sentry_attack_power = ShopItem.GetWeaponDamage ("sentry");
		FmStatSharp.sentry_stock_ammo = ShopItem.GetWeaponMagSize ("sentry") * ShopItem.GetWeaponMags ("sentry");

		// Only a non-client generates the world. Clients skip generation here.
		if (!FlexiNetworkManager.is_client ()) {
			FlexiObjectSpawn.SP.create_world ();
		} else {
			Debug.Log ("This is client. no gene!!!!!!!");
		}

		FlexiGameController.satellite_objs = GameObject.FindGameObjectsWithTag ("satellite");
		FlexiGameController.enemy_spawn_objs = GameObject.FindGameObjectsWithTag ("enemy_spawn");

		flexi_game_ui_cs.SP.init_gui_slots ();

		// Edit mode and rule mode 4 have no ready phase. PvP goes to the waiting lobby, and other
		// modes keep the ready countdown set above.
		if (FmStatSharp.is_edit_mode ||
			FlexiGameMode.current_rule_game_mode == 4) {
			FlexiGameController.SP.hide_ready_items ();
		} else if(FlexiGameMode.is_pvp_mode ()){
			start_pvp_waiting ();
		}

		// Stores the current cursor slot as pre_ride_weapon, then selects weapon 4.
		UserPlayer.local_player.pre_ride_weapon = UserPlayer.current_cursor_index;
		vp_FPSPlayer.SP.set_current_weapon (4);

		time_from_finish = 0f;
		is_finished = false;

		pf_sirst_swawn_offset_index = 1;

		is_waiting_respawn_start = false;
		last_t_sync_time = 0f;

		is_my_finish = false;

		// A dedicated server turns its own player into a spectator. A host sends its own roster
		// entry to every connection after a 5-second Invoke delay.
		if (FmStatSharp.is_dedicated) {
			perform_dedicated_server ();
		} else if (FlexiNetworkManager.is_server()) {
			Invoke ("send_server_player_list_all", 5f);
		}
	}

	/// <summary>
	/// Turns the server's own player into a silent, flying observer on layer 18, tagged
	/// dead_player. It disables both HUD cameras, mutes audio and unlocks the cursor. If either HUD
	/// object is not found, GameObject.Find returns null and the GetComponent call throws.
	/// </summary>
	void perform_dedicated_server()
	{
		vp_FPSPlayer.SP.Controller.is_fly = true;
		vp_FPSPlayer.SP.transform.gameObject.layer = 18;
		vp_FPSPlayer.SP.transform.gameObject.tag = "dead_player";

		GameObject hudcamera_zombie = GameObject.Find ("HUDCAMERA_zombie");
		hudcamera_zombie.GetComponent<Camera> ().enabled = false;

		GameObject target_hud = GameObject.Find ("target_hud");
		target_hud.GetComponent<Camera> ().enabled = false;

		AudioListener.volume = 0f;

		vp_FPSPlayer.SP.transform.gameObject.SendMessage ("unlock_cursor", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Saves the edited map. For a path whose extension is not .fm, it also starts the screenshot
	/// coroutine, which completes over later frames, while the save itself runs immediately.
	/// </summary>
	void save_file ()
	{
		if (Path.GetExtension(FmStatManager.current_fm_file_path) != ".fm") {
			Debug.Log ("screen shot start");
			StartCoroutine (gui_hide_and_screenshot (MyWorld.map_folder_name + "/screenshot"));
		}
		Debug.Log ("File save start");
		MyWorld.save_file_to_storage();

		FlexiDialogManager.SP.yes_dialog.set_info_and_show ("File saved.", "OK", null, string.Empty);
	}

	void quit_game ()
	{
		// Confirmation dialog. On OK it calls exec_quit_game on this object by name.
		FlexiDialogManager.SP.yes_no_dialog.set_info_and_show ("Are you sure you want to quit the game?", "OK", "CANCEL", gameObject, "exec_quit_game", string.Empty);
	}

	void exec_quit_game()
	{
		gameObject.SendMessage ("GoToMenuMap");
	}

	/// <summary>
	/// Per-frame input and player housekeeping. The clocks and game-over logic run later, in
	/// LateUpdate.
	/// </summary>
	void Update ()
	{
		if (FlexiNetworkManager.is_server ()) {
			check_players ();
		}

		// Pathfinding updates run only on the authority, in world type 2, outside edit mode.
		if (!FlexiNetworkManager.is_client () &&
		    FmStatSharp.world_type == 2 &&
		    !FmStatSharp.is_edit_mode) {
			FlexiGameController.SP.update_player_astar ();
		}

		// While the first map load is in progress, the player is held one unit above the start
		// position with its fall speed cleared.
		if (MyWorld.is_first_load) {
			vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos + new Vector3(0f, 1f, 0f);
			vp_FPSPlayer.SP.Controller.m_FallSpeed = 0f;
		}

		check_respawn ();

		manage_key_inputs ();
	}

	void manage_key_inputs()
	{
		// All shortcuts are ignored while the player is frozen. Y saves only in edit mode.
		if (FmStatSharp.is_player_no_move)
			return;

		if(FmStatSharp.is_edit_mode && Input.GetKeyDown(KeyCode.Y)){
			save_file();
		}
		if (Input.GetKeyDown (KeyCode.G)) {
			FlexiMineController.SP.player_ready ();
		}
		if (Input.GetKeyDown (KeyCode.O)) {
			FlexiScoreManager.SP.toggle_score_board ();
		}
		// The scoreboard shows while Tab is held and hides on release. O toggles it instead.
		if (Input.GetKeyDown (KeyCode.Tab)) {
			FlexiScoreManager.SP.score_root_obj.SetActive(true);
		} else if (Input.GetKeyUp (KeyCode.Tab)) {
			FlexiScoreManager.SP.score_root_obj.SetActive(false);
		}
	}

	/// <summary>
	/// Disables the hand and map cameras and every Canvas found on objects tagged UI, captures a
	/// screenshot, then re-enables them. Only the objects found at the start are restored.
	/// </summary>
	IEnumerator gui_hide_and_screenshot(string name)
	{
		hand_camera.GetComponent<Camera>().enabled = false;
		map_camera.GetComponent<Camera>().enabled = false;

		FmStatSharp.is_item_slots_disp = true;
		GameObject[] _ui_objs = GameObject.FindGameObjectsWithTag("UI");
		foreach(GameObject _gobj in _ui_objs)
		{
			Canvas _c = _gobj.GetComponent<Canvas>();
			if(_c){
				_c.enabled = false;
			}
		}

		// One frame lets the disabled canvases take effect. WaitForEndOfFrame then lets ReadPixels
		// read a fully rendered frame without UI.
		yield return 0;
		yield return new WaitForEndOfFrame();

		TakeScreenShot(name);
		yield return 0;

		hand_camera.GetComponent<Camera>().enabled = true;
		map_camera.GetComponent<Camera>().enabled = true;
		FmStatSharp.is_item_slots_disp = false;
		foreach(GameObject _gobj in _ui_objs)
		{
			Canvas _c = _gobj.GetComponent<Canvas>();
			if(_c){
				_c.enabled = true;
			}
		}
	}

	/// <summary>
	/// Copies the full screen into an RGB texture, rescales it to 256×256 and writes it as a PNG.
	/// ReadPixels needs a finished frame, which is why the caller waits for the end of the frame.
	/// </summary>
	void TakeScreenShot(string name)
	{
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);
		
		//画像の大きさを変更
		TextureScale.Bilinear (texture, 256, 256);
		texture.Apply();
		
		//pngデータにして、保存
		byte[] png = texture.EncodeToPNG();
		// FileMode.Create overwrites any existing screenshot with the same name.
		var stream = File.Open(FlexiDataManager.get_file_name(name + ".png"), FileMode.Create);
		var binary = new BinaryWriter(stream);
		binary.Write(png);
		stream.Close();
	}

	/// <summary>
	/// Tests a box of CHUNKSZ on every side, centred at (bx, by, bz), against the main camera's
	/// frustum. If CHUNKSZ were 16, the box would reach 8 units either side of the point. With no
	/// camera tagged main, Camera.main is null and the plane calculation throws.
	/// </summary>
	bool isInViewFrustum(int bx, int by, int bz)
	{
		Plane[] planes;
		Camera mainCamera = Camera.main;
		planes = GeometryUtility.CalculateFrustumPlanes(mainCamera);
		
		Bounds bounds = new Bounds(new Vector3(bx, by, bz), new Vector3(MyWorld.CHUNKSZ, MyWorld.CHUNKSZ, MyWorld.CHUNKSZ));
		if (GeometryUtility.TestPlanesAABB(planes, bounds)) 
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Puts the match back into the PvP lobby. It sets ready time to 10 seconds, clears the
	/// countdown flag, hides the ready UI and unlocks movement so players can move while waiting.
	/// It then re-checks the player count, which can start the countdown at once. On the server it
	/// finally sends the resulting state to every connection.
	/// </summary>
	void start_pvp_waiting()
	{
		FlexiGameController.ready_time = 10f;
		Debug.Log ("start_pvp_waiting / ready_time " + FlexiGameController.ready_time);
		FlexiGameController.SP.is_pvp_countdown_started = false;
		FlexiGameController.SP.ready_button_obj.SetActive (false);
		FlexiGameController.SP.ready_time_label.SetActive(false);
		FlexiGameController.SP.respawn_label.SetActive(false);
		unlock_move ();
		check_pvp_player_count ();

		send_sync_game_stats_to_all ();
	}

	void send_start_pvp_countdown()
	{
		StartPvpCountdownMsg mes = new StartPvpCountdownMsg();

		NetworkServer.SendToAll (229, mes);
	}
	/// <summary>
	/// The message carries no data. Each client runs the same countdown start as the server.
	/// </summary>
	void client_start_pvp_countdown(NetworkMessage netMsg)
	{
		exec_start_pvp_countdown ();
	}
	/// <summary>
	/// Starts the PvP countdown on this machine. On the server it also respawns everyone at their
	/// team spawn, locks movement, resets weapons and scores on all machines, and resets control
	/// points in that mode. Markers are redrawn last so they reflect the current teams.
	/// </summary>
	void exec_start_pvp_countdown()
	{
		// A client whose ready time has already run out gets no "ROUND STARTS IN" banner. This
		// happens when client_sync_game_stats replays the countdown for a client that joined after
		// it ended.
		if (FlexiNetworkManager.is_client () &&
		    FlexiGameController.ready_time <= 0) {
		} else {
			FlexiGameController.SP.ready_time_label.SetActive (true);
			ugui_ingame_menu.SP.show_general_message ("ROUND STARTS IN");
			MineGameController.SP.show_general_message ("This is PVP mode.\nWeapon status upgrades are restricted.", 4.5f, false, true, false);
		}

		FlexiGameController.SP.is_pvp_countdown_started = true;
		// Buff 0 is removed when the countdown starts. check_pvp_player_count and
		// client_sync_game_stats add it back while waiting.
		FlexiBuffManager.SP.remove_buff (0);
		if (FlexiNetworkManager.is_server ()) {
			respawn_all_players ();
			rpc_reset_all_players ();
			send_reset_all_players ();
			if (FlexiGameMode.is_control_point_pvp_mode ()) {
				FlexiScoreManager.SP.reset_all_control_points ();
			}
		}
		refresh_all_player_target_hud ();
	}

	/// <summary>
	/// Server-only entry point: it runs the countdown locally first, then tells the clients.
	/// </summary>
	void start_pvp_countdown()
	{
		if (FlexiNetworkManager.is_server ()) {
			exec_start_pvp_countdown ();
			send_start_pvp_countdown ();
		}
	}

	/// <summary>
	/// Called from LateUpdate when the ready timer reaches zero. In PvP it lifts the movement lock
	/// that rpc_reset_all_players set at the start of the countdown.
	/// </summary>
	void start_pvp_round()
	{
		if (!FlexiGameMode.is_pvp_mode ())
			return;
		unlock_move ();
	}

	void send_unlock_move()
	{
		UnlockMoveMsg mes = new UnlockMoveMsg();
		NetworkServer.SendToAll (227, mes);
	}

	void exec_unlock(NetworkMessage netMsg)
	{
		vp_FPSPlayer.SP.Controller.is_lock_move = false;
	}
	/// <summary>
	/// Unlocks locally. The server also broadcasts the unlock (227) so that every client is
	/// released together.
	/// </summary>
	void unlock_move()
	{
		vp_FPSPlayer.SP.Controller.is_lock_move = false;
		if (FlexiNetworkManager.is_server ()) {
			send_unlock_move ();
		}
	}

	void send_reset_all_players()
	{
		ResetAllPlayersMsg mes = new ResetAllPlayersMsg();
		NetworkServer.SendToAll (228, mes);
	}

	void exec_reset_all_players(NetworkMessage netMsg)
	{
		rpc_reset_all_players ();
	}

	/// <summary>
	/// Locks movement and resets weapons and all scores. The lock stays until unlock_move runs or
	/// the server's game stats say otherwise. The scoreboard is redrawn only if it is open.
	/// </summary>
	void rpc_reset_all_players()
	{
		vp_FPSPlayer.SP.Controller.is_lock_move = true;
		vp_FPSCamera.SP.reset_all_weapons ();
		FPSPlayerNodeFm.reset_all_score ();
		if (FlexiScoreManager.SP.score_root_obj.activeSelf) {
			FlexiScoreManager.SP.score_root_obj.SendMessage ("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Switches PvP between waiting and countdown based on the number of map-synced players. During
	/// a countdown, a drop to the rewait count or below returns everyone to waiting. While waiting,
	/// reaching the minimum starts the countdown, and otherwise the waiting banner is refreshed.
	/// Example with minimum 2 and rewait 1: two synced players start the countdown, and if one
	/// leaves, the count of 1 is at most 1, so the lobby returns.
	/// </summary>
	public void check_pvp_player_count()
	{
		if (!FlexiGameMode.is_pvp_mode ())
			return;

		if (FlexiGameController.SP.is_pvp_countdown_started) {
			if (FPSPlayerNodeFm.count_map_synced_players () <= FlexiGameMode.GetPvpRewaitPlayerCnt ()) {
				start_pvp_waiting ();
				refresh_pvp_players_count ();
			}
		} else {
			if (FPSPlayerNodeFm.count_map_synced_players () >= FlexiGameMode.GetPvpMinimumPlayerCnt ()) {
				if (!FlexiGameController.SP.is_pvp_countdown_started) {
					start_pvp_countdown ();
				}
			} else {
				refresh_pvp_players_count ();
			}
		}

		// While waiting, buff 0 is reapplied.
		if (FlexiGameController.is_pvp_waiting ()) {
			FlexiBuffManager.SP.add_buff (0);
		}
	}

	/// <summary>
	/// The banner shows playerList.Count, which includes players who are not yet map-synced. The
	/// threshold check in check_pvp_player_count counts only synced players.
	/// </summary>
	public void refresh_pvp_players_count()
	{
		exec_refresh_pvp_players_count (FPSPlayerNodeFm.playerList.Count, FlexiGameMode.GetPvpMinimumPlayerCnt ());
		if (FlexiNetworkManager.is_server ()) {
			send_pvp_players_count (FPSPlayerNodeFm.playerList.Count, FlexiGameMode.GetPvpMinimumPlayerCnt ());
		}
	}
	void send_pvp_players_count(int p_current_cnt, int p_min_cnt)
	{
		PvpPlayersCntMsg mes = new PvpPlayersCntMsg();
		mes.current_cnt = p_current_cnt;
		mes.min_cnt = p_min_cnt;

		NetworkServer.SendToAll (252, mes);
	}
	void client_pvp_players_count(NetworkMessage netMsg)
	{
		// The server has already shown the banner in refresh_pvp_players_count, so it skips its
		// own broadcast.
		if(FlexiNetworkManager.is_server()) return;

		Debug.Log ("client_pvp_players_count");
		PvpPlayersCntMsg mes = netMsg.ReadMessage<PvpPlayersCntMsg>();

		exec_refresh_pvp_players_count (mes.current_cnt, mes.min_cnt);
	}
	void exec_refresh_pvp_players_count(int p_current_cnt, int p_min_cnt)
	{
		ugui_ingame_menu.SP.show_general_message ("WAITING FOR MINIMUM PLAYERS " + p_current_cnt.ToString () + "/" + p_min_cnt.ToString());
	}

	/// <summary>
	/// G-key handler. It acts only while the ready button is visible. A networked player shows
	/// READY and reports to the server, and a local game starts immediately.
	/// </summary>
	void player_ready()
	{
		if(FmStatSharp.is_dedicated)
			return;

		if (!FlexiGameController.SP.ready_button_obj.activeSelf)
			return;

		if(!FlexiNetworkManager.is_local_game())
		{
			FlexiGameController.SP.respawn_label.SetActive (true);
			FlexiGameController.SP.respawn_label_comp.text = "READY";
			FlexiGameController.SP.ready_button_obj.SetActive (false);
			send_im_ready ();
		} else {
			FlexiGameController.SP.hide_ready_items ();
			flexi_game_ui_cs.SP.show_game_start_mes ();
		}
	}
	/// <summary>
	/// Runs the match clock each frame. The one-second tick is worked out first so the timers below
	/// know whether to refresh their labels. While ready_time is positive the method returns early,
	/// so the round clock, map scan, finish handling and enemy spawning run only after the ready
	/// phase.
	/// </summary>
	void LateUpdate ()
	{
		is_update_time_text = false;

		FlexiGameController.passed_time += Time.deltaTime;

		FlexiObjectSpawn.update_chunks(true);

		last_t_sync_time += Time.deltaTime;
		// Once a second the server broadcasts both clocks unless is_finished is set. The
		// label-refresh flag is raised for this frame on every machine.
		if (last_t_sync_time > 1f) {
			if(FlexiNetworkManager.is_server() && !is_finished){
				sync_times_all();
			}
			last_t_sync_time = 0f;
			is_update_time_text = true;
		}
			
		if (FlexiGameController.ready_time > 0f) {
			// A dedicated server with nobody connected stays in the ready phase. Once passed_time,
			// counted from Start, exceeds 600 seconds, it ends the match.
			if (FmStatSharp.is_dedicated && FPSPlayerNodeFm.playerList.Count == 0) {
				if (FlexiGameController.passed_time > 600f) {
					rpc_game_over (FlexiScoreManager.team_destroy_points);
					if(FlexiNetworkManager.is_server()){
						send_game_over(FlexiScoreManager.team_destroy_points);
					}
				}
				return;
			}
			// In PvP the ready time stays frozen at the lobby's 10 seconds until the countdown
			// starts.
			if (FlexiGameMode.is_pvp_mode () &&
				!FlexiGameController.SP.is_pvp_countdown_started) {
				return;
			}
			FlexiGameController.ready_time -= Time.deltaTime;
			if (FlexiGameController.ready_time <= 0f) {
				FlexiGameController.SP.hide_ready_items ();
				flexi_game_ui_cs.SP.show_game_start_mes ();
				start_pvp_round ();
			} else {
				// Each beep fires on the one frame the timer crosses 3, 2 or 1; adding this
				// frame's delta back gives the previous value. Example: 3.01 falls to 2.99 with a
				// delta of 0.02, and 2.99 ≤ 3 while 3.01 > 3, so the beep plays once.
				if(FlexiGameController.ready_time <= 3f && FlexiGameController.ready_time + Time.deltaTime > 3f){
					gameObject.SendMessage ("play_321_sound", SendMessageOptions.DontRequireReceiver);
				} else if(FlexiGameController.ready_time <= 2f && FlexiGameController.ready_time + Time.deltaTime > 2f){
					gameObject.SendMessage ("play_321_sound", SendMessageOptions.DontRequireReceiver);
				} else if(FlexiGameController.ready_time <= 1f && FlexiGameController.ready_time + Time.deltaTime > 1f){
					gameObject.SendMessage ("play_321_sound", SendMessageOptions.DontRequireReceiver);
				}
				if (is_update_time_text){
					FlexiGameController.SP.ready_time_label_comp.text = FlexiStrUtil.get_count_down_text (FlexiGameController.ready_time);
				}
				return;
			}
		}

		manage_round_time ();

		// One-time map scan on the authority, after the first world load, outside edit mode.
		if (!FlexiNetworkManager.is_client () &&
			!is_first_scan_done &&
			!MyWorld.is_first_load &&
			!FmStatSharp.is_edit_mode) {
			FlexiGameController.exec_map_scan ();
			is_first_scan_done = true;
		}

		if (is_finished) {
			time_from_finish -= Time.deltaTime;
			// The same zero-crossing test fires the finish game over exactly once. The server
			// broadcasts and applies it, and a local game ends directly.
			if (time_from_finish <= 0f && time_from_finish + Time.deltaTime > 0f) {
				if (FlexiNetworkManager.is_server ()) {
					send_game_over(FlexiScoreManager.team_destroy_points);
					rpc_game_over(FlexiScoreManager.team_destroy_points);
				} else if (FlexiNetworkManager.is_local_game ()) {
					Debug.Log ("[GameOver] Race finished");
					MineGameController.SP.GameOver2();
				}
			}
		}

		FlexiObjectSpawn.SP.manage_enemy_spawn ();
	}

	/// <summary>
	/// Only non-clients run the round clock. Clients take round_time from the server's 211 messages
	/// through rpc_round_time.
	/// </summary>
	private void manage_round_time()
	{
		if (FlexiNetworkManager.is_client ()) {
			return;
		}

		if (!FmStatSharp.is_edit_mode && FlexiGameController.ready_time <= 0f) {
			FlexiMissionManager.SP.manage_mission_time ();
			// In count-up mode the clock runs until is_my_finish is set, and nothing here ends the
			// round.
			if (GameParams.ROUND_TIME_MODE == 2) {
				if(!is_my_finish){
					round_time += Time.deltaTime;
					if (is_update_time_text)
						round_time_label_comp.text = FlexiStrUtil.get_time_text (round_time);
				}
			} else {
				// The countdown ends the round on the frame it crosses zero. Team PvP works out a
				// winner, other server modes broadcast a plain game over, and a local game shows
				// success in rule mode 0 and game over otherwise.
				round_time -= Time.deltaTime;
				if (round_time <= 0f && round_time + Time.deltaTime > 0f) {
					if (FlexiNetworkManager.is_server ()) {
						if (FlexiGameMode.is_team_base_pvp_mode ()) {
							show_pvp_game_over_title ();
						} else {
							send_game_over (FlexiScoreManager.team_destroy_points);
							rpc_game_over (FlexiScoreManager.team_destroy_points);
						}
					} else if (FlexiNetworkManager.is_local_game ()) {
						Debug.Log ("[GameOver] Count down");
						MineGameController.SP.GameOver2 ();
						if (FlexiGameMode.current_rule_game_mode == 0) {
							MineGameController.SP.show_game_success ();
						} else {
							MineGameController.SP.show_game_over ();
						}
					}
				} else {
					if (is_update_time_text) {
						round_time_label_comp.text = FlexiStrUtil.get_time_text (round_time);
					}
				}
			}

			// Counts only active play: not in edit mode and not during the ready phase.
			FmStatSharp.game_play_time += Time.deltaTime;
		}
	}

	/// <summary>
	/// The server shows itself the automatic game-over screen, then broadcasts the winner and both
	/// team scores. Each client uses those to pick its own result.
	/// </summary>
	public void show_pvp_game_over_title()
	{
		rpc_game_over(FlexiScoreManager.team_destroy_points, 0);
		int winner_team = FlexiScoreManager.SP.get_team_won ();
		send_win_lose_score (winner_team, FlexiScoreManager.SP.a_team_score, FlexiScoreManager.SP.b_team_score);
	}

	/// <summary>
	/// Uses the same is_game_over_sent latch as send_game_over, so only the first of the two
	/// broadcasts goes out.
	/// </summary>
	void send_win_lose_score(int p_winner_team, int p_a_team_score, int p_b_team_score)
	{
		if (is_game_over_sent)
			return;
		is_game_over_sent = true;

		WinLoseScoreMsg mes = new WinLoseScoreMsg();
		mes.winner_team = p_winner_team;
		mes.a_team_score = p_a_team_score;
		mes.b_team_score = p_b_team_score;

		NetworkServer.SendToAll (259, mes);
	}
	/// <summary>
	/// Team 1 takes a_team_score, team 2 takes b_team_score, and any other team id gets 0. A winner
	/// of -1 means a draw. Example: winner 2 while this player is on team 1 gives a defeat showing
	/// a_team_score.
	/// </summary>
	void client_win_lose_score(NetworkMessage netMsg)
	{
		WinLoseScoreMsg mes = netMsg.ReadMessage<WinLoseScoreMsg>();

		int my_team_id = FPSPlayerNodeFm.get_my_team_id ();
		int my_team_score = 0;
		if(my_team_id == 1){
			my_team_score = mes.a_team_score;
		} else if(my_team_id == 2){
			my_team_score = mes.b_team_score;
		}
		if (mes.winner_team == -1) {
			rpc_game_over (my_team_score, 4);
		} else if (mes.winner_team == my_team_id) {
			rpc_game_over (my_team_score, 2);
		} else {
			rpc_game_over (my_team_score, 3);
		}
	}

	/// <summary>
	/// Applies damage of 255 at p_pos and at the two cells above it, a vertical column of three.
	/// </summary>
	public void respawn_chunk_damage(Vector3 p_pos)
	{
		MyWorld.chunk_damage (255f, p_pos, false);
		MyWorld.chunk_damage (255f, p_pos + new Vector3 (0f, 1f, 0f), false);
		MyWorld.chunk_damage (255f, p_pos + new Vector3 (0f, 2f, 0f), false);
	}

	/// <summary>
	/// Performs no check. It always ends the match, broadcasting on a server and showing the local
	/// screens in a local game, and returns false.
	/// </summary>
	public static bool check_satellite_alive()
	{
		Debug.Log ("All satelites destroyed");
		if (FlexiNetworkManager.is_server ()) {
			SP.send_game_over (FlexiScoreManager.team_destroy_points);
			SP.rpc_game_over (FlexiScoreManager.team_destroy_points);
		} else if (FlexiNetworkManager.is_local_game ()) {
			Debug.Log ("[GameOver] check_satellite_alive");
			MineGameController.SP.show_game_over ();
			MineGameController.SP.GameOver2 ();
		}
		return false;
	}

	void print_player_stats()
	{
		foreach (FPSPlayerNodeFm node in FPSPlayerNodeFm.playerList) {
			print ("Name : " + node.playerName + " kills : " + node.kills.ToString () + " deaths : " + node.deaths.ToString ());
		}
	}

	/// <summary>
	/// Handles a departed connection. It logs the departure, makes the player get off every titan,
	/// and revokes client authority over a titan it was driving. It then removes the roster entry,
	/// tells clients to drop it, refreshes the scoreboard and re-checks the PvP thresholds.
	/// Afterwards, an emptied dedicated server past the ready phase ends the match, and team PvP
	/// may move one player to even out the teams.
	/// </summary>
	public void OnPlayerDisconnected(int player)
	{
		UnityEngine.Debug.Log ("OnPlayerDisconnected called!!!");
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == player) {
				FlexiChatManager.SP.add_log (string.Format ("<color=lime>{0}</color> disconnected", FPSPlayerNodeFm.playerList [i].playerName));
				GameObject[] ts = GameObject.FindGameObjectsWithTag ("titan");
				NetworkIdentity identity;
				TitanController tc;
				for (int j = 0; j < ts.Length; j++) {
					tc = ts [j].GetComponent<TitanController> ();
					identity = ts [j].GetComponent<NetworkIdentity> ();
					if (identity != null && tc != null) {
						if (tc.m_riders [0] != null &&      // ドライバーがいる
						      tc.m_riders [0].networkPlayer == player &&   // そのたいたんがこのぷれいやーの
						      identity.clientAuthorityOwner != null)
							identity.RemoveClientAuthority (identity.clientAuthorityOwner);
						tc.force_get_off_titan (player);
					}
				}
				// Health slot 0 feeds player_health_obj, which is cleared when the player in that
				// slot leaves.
				if (FPSPlayerNodeFm.playerList [i].health_obj_index == 0) {
					player_health_obj.SendMessage ("clear_all", SendMessageOptions.DontRequireReceiver);
				}

				// The loop breaks right after Remove, so it never continues over the shifted list.
				FPSPlayerNodeFm.playerList.Remove (FPSPlayerNodeFm.playerList [i]);
				send_client_remove_player_name (player);
				if (score_root_obj.activeSelf) {
					score_root_obj.SendMessage ("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
				}

				check_pvp_player_count();
				break;
			}
		}
		if (FmStatSharp.is_dedicated &&
			FlexiGameController.ready_time <= 0f &&
			FPSPlayerNodeFm.playerList.Count == 0) {
			rpc_game_over (FlexiScoreManager.team_destroy_points);
			if(FlexiNetworkManager.is_server()){
				send_game_over(FlexiScoreManager.team_destroy_points);
			}
		}

		if (FlexiNetworkManager.is_server ()) {
			if (FlexiGameMode.is_team_base_pvp_mode ())
				check_team_balance ();
		}
	}

	/// <summary>
	/// Asks the server for one player's roster entry. The server replies on this connection with
	/// 205.
	/// </summary>
	public void send_request_player_list(int p_nPlayer)
	{
		RequestPlayerListMsg mes = new RequestPlayerListMsg ();
		mes.networkPlayer = p_nPlayer;

		FlexiNetworkManager.SP.client.Send (255, mes);
	}
	// server only handler
	public void command_reply_player_list(NetworkMessage netMsg)
	{
		// Unknown players get no reply.
		RequestPlayerListMsg msg = netMsg.ReadMessage<RequestPlayerListMsg> ();
		
		FPSPlayerNodeFm node = FPSPlayerNodeFm.get_player_by_np (msg.networkPlayer);
		if (node != null) {
			send_player_list (netMsg.conn, node);
		}
	}
	/// <summary>
	/// Sends only the host's own roster entry, not the whole list, to every live connection. Null
	/// slots in NetworkServer.connections are skipped.
	/// </summary>
	public void send_server_player_list_all()
	{
		for (int i = 0; i < NetworkServer.connections.Count; i++) {
			if (NetworkServer.connections [i] != null) {
				send_player_list (NetworkServer.connections [i], FPSPlayerNodeFm.get_player_by_np (FlexiNetworkManager.get_default_owner ()));
			}
		}
	}

	/// <summary>
	/// Copies the roster fields a client needs into one message. A null p_node throws on the first
	/// field read.
	/// </summary>
	public void send_player_list(NetworkConnection conn, FPSPlayerNodeFm p_node)
	{
		FirstSyncPlayerListMsg msg = new FirstSyncPlayerListMsg ();
		msg.playerName = p_node.playerName;
		msg.pve_level = p_node.pve_level;
		msg.pvp_level = p_node.pvp_level;
		msg.networkPlayer = p_node.networkPlayer;
		msg.player_view_id = p_node.player_view_id;
		msg.health = p_node.health;
		msg.kills = p_node.kills;
		msg.zombie_kills = p_node.zombie_kills;
		msg.kills_max = p_node.kills_max;
		msg.kills_sum = p_node.kills_sum;
		msg.deaths = p_node.deaths;
		msg.score = p_node.score;
		msg.kill_assist_score = p_node.kill_assist_score;
		msg.other_score = p_node.other_score;
		msg.team_id = p_node.team_id;

		conn.Send (205, msg);
	}

	/// <summary>
	/// Inserts or updates by connection id, so repeated messages for the same player do not create
	/// duplicates. health_obj_index and color_id are not in the message and are not set here.
	/// </summary>
	public void receive_player_list(NetworkMessage netMsg)
	{
		Debug.Log ("receive_player_list");

		FirstSyncPlayerListMsg msg = netMsg.ReadMessage<FirstSyncPlayerListMsg>();

		FPSPlayerNodeFm node = FPSPlayerNodeFm.get_player_by_np (msg.networkPlayer);
		bool is_first = false;
		if (node == null) {
			node = new FPSPlayerNodeFm ();
			is_first = true;
		}
		node.playerName = msg.playerName;
		node.pve_level = msg.pve_level;
		node.pvp_level = msg.pvp_level;
		node.networkPlayer = msg.networkPlayer;
		node.player_view_id = msg.player_view_id;
		node.health = msg.health;
		node.kills = msg.kills;
		node.zombie_kills = msg.zombie_kills;
		node.kills_max = msg.kills_max;
		node.kills_sum = msg.kills_sum;
		node.deaths = msg.deaths;
		node.score = msg.score;
		node.kill_assist_score = msg.kill_assist_score;
		node.other_score = msg.other_score;
		node.team_id = msg.team_id;
		if (is_first) {
			FPSPlayerNodeFm.playerList.Add(node);
		}

		refresh_player_target_hud (msg.networkPlayer);
	}

	private void send_client_remove_player_name(int np)
	{
		Debug.Log ("send_player_list");
		FlexiMineClientRemoveMtg msg = new FlexiMineClientRemoveMtg();
		msg.networkPlayer = np;

		NetworkServer.SendToAll (224, msg);
	}
	/// <summary>
	/// Removes by connection id. If no entry matches, the list is unchanged, but an open scoreboard
	/// is still refreshed.
	/// </summary>
	private void client_remove_player_name(NetworkMessage netMsg)
	{
		Debug.Log ("client_remove_player_name");
		FlexiMineClientRemoveMtg msg = netMsg.ReadMessage<FlexiMineClientRemoveMtg> ();
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == msg.networkPlayer) {
				FlexiChatManager.SP.add_log (string.Format ("<color=lime>{0}</color> disconnected", FPSPlayerNodeFm.playerList [i].playerName));
				FPSPlayerNodeFm.playerList.Remove (FPSPlayerNodeFm.playerList [i]);
				break;
			}
		}
			
		if (score_root_obj.activeSelf) {
			score_root_obj.SendMessage ("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The join is logged only if the name is already in the roster. Connection counts 5, 6, 7 and
	/// 8 each add 10 tickets, so joins raise the pool by at most 40. Starting from 20 on a host,
	/// the pool reaches 60 at most.
	/// </summary>
	public void OnPlayerConnected(int player)
	{
		UnityEngine.Debug.Log ("OnPlayerConnected called");
		string player_name = get_player_name (player);
		if (player_name != string.Empty) {
			FlexiChatManager.SP.add_log (string.Format ("<color=lime>{0}</color> connected", player_name));
		}
		connected_player_count++;
		if (connected_player_count >= 5 && connected_player_count < 9) {
			team_ticket += 10;
			if(FlexiNetworkManager.is_server()){
				rpc_chg_ticket (team_ticket);
				send_rpc_chg_ticket (team_ticket);
			}
		}
		FlexiCharaController.refresh_zombie_objs ();
	}

	/// <summary>
	/// Asks the server to resend the rider state of one vehicle.
	/// </summary>
	public void RequestSyncRiders(NetworkInstanceId p_nid)
	{
		Debug.Log ("RequestSyncRiders");
		RequestSyncRidersMsg mes = new RequestSyncRidersMsg();
		mes.netId = p_nid;
		FlexiNetworkManager.SP.client.Send (246, mes);
	}
	/// <summary>
	/// Runs on the server. It hands the requesting connection to the titan's sync_riders, so the
	/// answer goes only to that client.
	/// </summary>
	public void ExecSyncRiders(NetworkMessage netMsg)
	{
		Debug.Log ("ExecSyncRiders");
		RequestSyncRidersMsg msg = netMsg.ReadMessage<RequestSyncRidersMsg> ();

		GameObject titan = FlexiNetworkManager.get_player_obj_in_multi (msg.netId);
		if (titan != null) {
			TitanController controller = titan.GetComponent<TitanController> ();
			controller.sync_riders (netMsg.conn);
		}
	}
	/// <summary>
	/// Sends one seat assignment to one connection on the reliable channel, as id 247, which
	/// ExecRiderInfo handles.
	/// </summary>
	public void SendRiderInfo(NetworkConnection p_conn, NetworkInstanceId p_vehicle_net_id, int p_index, NetworkInstanceId p_net_id, int p_nplayer)
	{
		Debug.Log ("SendRiderInfo");
		SendRiderInfoMsg mes = new SendRiderInfoMsg ();
		mes.vehicle_netId = p_vehicle_net_id;
		mes.seat_index = p_index;
		mes.netId = p_net_id;
		mes.networkPlayer = p_nplayer;
		p_conn.SendByChannel(247, mes, Channels.DefaultReliable);
	}
	public void ExecRiderInfo(NetworkMessage netMsg)
	{
		Debug.Log ("ExecRiderInfo");
		SendRiderInfoMsg mes = netMsg.ReadMessage<SendRiderInfoMsg> ();

		GameObject titan = FlexiNetworkManager.get_player_obj_in_multi (mes.vehicle_netId);
		if (titan != null) {
			TitanController controller = titan.GetComponent<TitanController> ();
			controller.get_in_and_set_rider (mes.seat_index, mes.netId, mes.networkPlayer);
		}
	}
	public void RequestChangeSeat(NetworkInstanceId p_vehicle_nid, int p_seat_index, int p_nplayer)
	{
		Debug.Log ("RequestChangeSeat");
		RequestChangeSeatMsg mes = new RequestChangeSeatMsg ();
		mes.vehicle_netId = p_vehicle_nid;
		mes.seat_index = p_seat_index;
		mes.networkPlayer = p_nplayer;

		FlexiNetworkManager.SP.client.Send (248, mes);
	}
	/// <summary>
	/// Approves a seat change only if can_change_seat allows it for the requesting connection. A
	/// denied request gets no reply.
	/// </summary>
	public void ManageChangeSeat(NetworkMessage netMsg)
	{
		Debug.Log ("ManageChangeSeat");
		RequestChangeSeatMsg mes = netMsg.ReadMessage<RequestChangeSeatMsg> ();

		GameObject titan = FlexiNetworkManager.get_player_obj_in_multi (mes.vehicle_netId);
		if (titan != null) {
			TitanController controller = titan.GetComponent<TitanController> ();
			if (controller.can_change_seat (netMsg.conn.connectionId, mes.seat_index)) {
				ReplyChangeSeatMsg reply = new ReplyChangeSeatMsg ();
				reply.vehicle_netId = mes.vehicle_netId;
				reply.seat_index = mes.seat_index;
				netMsg.conn.SendByChannel (249, reply, Channels.DefaultReliable);
			}
		}
	}
	public void ExecChangeSeat(NetworkMessage netMsg)
	{
		Debug.Log ("ExecChangeSeat");
		ReplyChangeSeatMsg msg = netMsg.ReadMessage<ReplyChangeSeatMsg> ();
		vp_FPSPlayer.SP.reply_change_seat (msg.seat_index, msg.vehicle_netId);
	}

	Vector3 get_player_first_spawn_offset()
	{
		return new Vector3 (0f, 1f, 0f);
	}

	/// <summary>
	/// Registers or updates a player by connection id. It assigns the first free health slot and
	/// colour and records round_time at joining; rpc_dead compares that value to skip ticket
	/// charges shortly after a join. The team is reset to -1 until a balancing step assigns one.
	/// </summary>
	public void TellOurName(string name, int fromPlayer)
	{
		int np = fromPlayer;
		FPSPlayerNodeFm node = FPSPlayerNodeFm.get_player_by_np(fromPlayer);
		if (node == null) {
			node = new FPSPlayerNodeFm ();
			FPSPlayerNodeFm.playerList.Add (node);
		}
		node.playerName = name;
		node.networkPlayer = np;
		node.health_obj_index = get_health_obj_index ();
		node.color_id = get_player_color ();
		node.connected_round_time = round_time;
		node.team_id = -1;

		// The local player's entry points at the local player object. Only on the server does it
		// start out marked as map-synced.
		if (fromPlayer == FlexiNetworkManager.get_default_owner ()) {
			node.player_obj = vp_FPSPlayer.SP.gameObject;
			if (FlexiNetworkManager.is_server ()) {
				node.is_map_synced = true;
			} else {
				node.is_map_synced = false;
			}
		} 
		if (node.health_obj_index == 0) {
			player_health_obj.SendMessage ("set_player_name", name, SendMessageOptions.DontRequireReceiver);
		}

		if (score_root_obj.activeSelf) {
			score_root_obj.SendMessage ("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
		}

		if (!FlexiNetworkManager.is_local_game ()) {
			FlexiChatManager.SP.add_log (string.Format ("<color=lime>{0}</color> joined the game", name));
		}
		// The server syncs the clocks so the newcomer sees the current timers, and assigns teams
		// only to remote players; its own player got a team in Start. A local game assigns its
		// team here.
		if (FlexiNetworkManager.is_server ()) {
			sync_times_all ();
			if (node.networkPlayer != FlexiNetworkManager.get_default_owner()) {
				set_balanced_team_id (node);
			}
		} else if (FlexiNetworkManager.is_local_game ()) {
			set_balanced_team_id (node);
		}

		refresh_player_target_hud (node.networkPlayer);
	}

	/// <summary>
	/// allocate_player_team_id chooses the team. It is applied locally, and the server then
	/// broadcasts it on 226.
	/// </summary>
	public void set_balanced_team_id(FPSPlayerNodeFm p_node)
	{
		if (p_node == null)
			return;
		int team_id = p_node.allocate_player_team_id ();
		exec_set_player_team (team_id, p_node.networkPlayer);
		if (FlexiNetworkManager.is_server ()) {
			send_set_player_team (team_id, p_node.networkPlayer);
		}
	}

	/// <summary>
	/// The client reports its name and levels. The server replaces connectionId with the sending
	/// connection's id before relaying.
	/// </summary>
	public void send_player_info_changed()
	{
		PlayerInfoChangedMsg msg = new PlayerInfoChangedMsg();
		msg.playerName = playerName;
		msg.pve_level = FlexiLevelManager.SP.get_pve_current_level ();
		msg.pvp_level = FlexiLevelManager.SP.get_pvp_current_level ();
		msg.connectionId = FlexiNetworkManager.get_default_owner ();
		FlexiNetworkManager.SP.client.Send (253, msg);
	}

	/// <summary>
	/// Relays to every live connection, including the sender, then applies the change on the
	/// server. Only the levels are stored; the name is carried but not applied.
	/// </summary>
	public void command_player_info_changed(NetworkMessage netMsg)
	{
		PlayerInfoChangedMsg msg = netMsg.ReadMessage<PlayerInfoChangedMsg>();
		PlayerInfoChangedMsg pict = new PlayerInfoChangedMsg ();
		pict.playerName = msg.playerName;
		pict.pve_level = msg.pve_level;
		pict.pvp_level = msg.pvp_level;
		pict.connectionId = netMsg.conn.connectionId;
		for (int i = 0; i < NetworkServer.connections.Count; i++) {
			if (NetworkServer.connections [i] != null) {
				NetworkServer.connections [i].Send (254, pict);
			}
		}
		exec_player_info_changed (pict.connectionId, pict.playerName, pict.pve_level, pict.pvp_level);
	}

	public void client_player_info_changed(NetworkMessage netMsg)
	{
		PlayerInfoChangedMsg msg = netMsg.ReadMessage<PlayerInfoChangedMsg>();
		exec_player_info_changed (msg.connectionId, msg.playerName, msg.pve_level, msg.pvp_level);
	}

	public void exec_player_info_changed(int p_conn_id, string p_name, int p_pve_level, int p_pvp_level)
	{
		FPSPlayerNodeFm.set_level_info(p_conn_id, p_pve_level, p_pvp_level);
	}

	public void send_tell_our_name()
	{
		TellOurNameMsg msg = new TellOurNameMsg();
		msg.playerName = playerName;
		msg.pve_level = FlexiLevelManager.SP.get_pve_current_level ();
		msg.pvp_level = FlexiLevelManager.SP.get_pvp_current_level ();
		msg.connectionId = FlexiNetworkManager.get_default_owner ();
		FlexiNetworkManager.SP.client.Send (206, msg);
	}

	/// <summary>
	/// Server side of the join handshake. It relays the name to every live connection, with is_self
	/// true only on the copy going back to the sender, then registers the player on the server. The
	/// id used is the sending connection's id, not the one in the message.
	/// </summary>
	public void command_tell_our_name(NetworkMessage netMsg)
	{
		TellOurNameMsg msg = netMsg.ReadMessage<TellOurNameMsg>();
		TellOurNameMsg tonm = new TellOurNameMsg ();
		tonm.playerName = msg.playerName;
		tonm.pve_level = msg.pve_level;
		tonm.pvp_level = msg.pvp_level;
		tonm.connectionId = netMsg.conn.connectionId;
		for (int i = 0; i < NetworkServer.connections.Count; i++) {
			if (NetworkServer.connections [i] != null) {
				if(NetworkServer.connections[i].connectionId == tonm.connectionId){
					tonm.is_self = true;
				} else {
					tonm.is_self = false;
				}
				NetworkServer.connections [i].Send (207, tonm);
			}
		}
		TellOurName (msg.playerName, tonm.connectionId);
		FPSPlayerNodeFm.set_level_info (tonm.connectionId, tonm.pve_level, tonm.pvp_level);
	}

	public void client_tell_our_name(NetworkMessage netMsg)
	{
		TellOurNameMsg msg = netMsg.ReadMessage<TellOurNameMsg>();
		// The is_self copy marks this client's own entry, so it records its connection id before
		// TellOurName runs.
		if (msg.is_self) {
			FlexiNetworkManager.set_self_conn_id (msg.connectionId);
		}
		TellOurName (msg.playerName, msg.connectionId);
		FPSPlayerNodeFm.set_level_info(msg.connectionId, msg.pve_level, msg.pvp_level);
	}

	public void send_sync_player_view_id(int p_np, NetworkInstanceId p_id)
	{
		SyncPlayerViewIdMsg mes = new SyncPlayerViewIdMsg();
		mes.networkPlayer = p_np;
		mes.player_view_id = p_id;

		NetworkServer.SendToAll (232, mes);
	}

	/// <summary>
	/// Stores the player's networked object id, then redraws that player's HUD marker, which looks
	/// the object up by this id.
	/// </summary>
	private void client_sync_player_view_id(NetworkMessage netMsg)
	{
		SyncPlayerViewIdMsg mes = netMsg.ReadMessage<SyncPlayerViewIdMsg> ();

		FPSPlayerNodeFm.set_viewid_of_networkplayer (mes.player_view_id, mes.networkPlayer);
		refresh_player_target_hud (mes.networkPlayer);
	}

	public void send_sync_time()
	{
		SyncTimeMsg mes = new SyncTimeMsg();
		mes.ready_time = FlexiGameController.ready_time;
		mes.round_time = round_time;

		NetworkServer.SendToAll (211, mes);
	}

	void sync_times_all()
	{
		send_sync_time ();
	}

	public void client_sync_time(NetworkMessage netMsg)
	{
		// The server ignores its own time broadcast because it already holds the authoritative
		// values.
		if (FlexiNetworkManager.is_server ())
			return;
		SyncTimeMsg msg = netMsg.ReadMessage<SyncTimeMsg> ();
		rpc_ready_time (msg.ready_time);
		rpc_round_time (msg.round_time);
	}

	/// <summary>
	/// Updates only the local player's roster health. Nothing is sent over the network.
	/// </summary>
	public void send_my_health(float p_health)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == FlexiNetworkManager.get_default_owner ()) {
				FPSPlayerNodeFm.playerList [i].health = p_health;
			}
		}
	}

	/// <summary>
	/// Stores health for the matching player, and only slot 0 also drives the on-screen gauge. An
	/// index outside 0–7, such as -1 when no slot was free, leaves health unchanged.
	/// </summary>
	private void rpc_player_health(float p_health, int np)
	{
		IEnumerator<FPSPlayerNodeFm> enumi = FPSPlayerNodeFm.playerList.GetEnumerator ();
		while (enumi.MoveNext ()) {
			FPSPlayerNodeFm fpn = enumi.Current;
			if (fpn.networkPlayer == np) {
				if (fpn.health_obj_index == 0) {
					fpn.health = p_health;
					player_health_obj.SendMessage ("set_gauge", p_health, SendMessageOptions.DontRequireReceiver);
				} else if (fpn.health_obj_index == 1) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 2) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 3) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 4) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 5) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 6) {
					fpn.health = p_health;
				} else if (fpn.health_obj_index == 7) {
					fpn.health = p_health;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Stores the colour for the matching player only when its slot is 0–7, and only slot 0 updates
	/// the health display. In every case the colour id is also sent to the player's object, if it
	/// has one.
	/// </summary>
	private void set_player_color(int p_color_id, int np)
	{
		IEnumerator<FPSPlayerNodeFm> enumi = FPSPlayerNodeFm.playerList.GetEnumerator ();
		while (enumi.MoveNext ()) {
			FPSPlayerNodeFm fpn = enumi.Current;
			if (fpn.networkPlayer == np) {
				if (fpn.health_obj_index == 0) {
					fpn.color_id = p_color_id;
					player_health_obj.SendMessage ("set_player_color", GameParams.GetPlayerColor(p_color_id), SendMessageOptions.DontRequireReceiver);
				} else if (fpn.health_obj_index == 1) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 2) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 3) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 4) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 5) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 6) {
					fpn.color_id = p_color_id;
				} else if (fpn.health_obj_index == 7) {
					fpn.color_id = p_color_id;
				}
				if (fpn.player_obj) {
					fpn.player_obj.SendMessage ("set_player_color", p_color_id, SendMessageOptions.DontRequireReceiver);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Acts only when team sizes differ by two or more. 5 against 3 moves one player from team 1 to
	/// team 2, giving 4 against 4. 4 against 3 is left alone. One player moves per call.
	/// </summary>
	private void check_team_balance()
	{
		int red_cnt = FPSPlayerNodeFm.get_team_player_count (1);
		int blue_cnt = FPSPlayerNodeFm.get_team_player_count (2);

		if (red_cnt - blue_cnt >= 2) {
			balance_team_player (1, 2);
		} else if (blue_cnt - red_cnt >= 2) {
			balance_team_player (2, 1);
		}
	}

	/// <summary>
	/// Moves the first listed member of the bigger team and broadcasts the change. If a countdown
	/// is running, that player is also respawned at the new team's spawn.
	/// </summary>
	private void balance_team_player(int p_bigger_team_id, int p_smaller_team_id)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].team_id == p_bigger_team_id) {
				exec_set_player_team (p_smaller_team_id, FPSPlayerNodeFm.playerList [i].networkPlayer);
				send_set_player_team (p_smaller_team_id, FPSPlayerNodeFm.playerList [i].networkPlayer);
				if (FlexiGameController.SP.is_pvp_countdown_started) {
					respawn_player (FPSPlayerNodeFm.playerList [i]);
				}
				return;
			}
		}
	}

	private void send_set_player_team(int p_team_id, int np)
	{
		SetPlayerTeamMsg mes = new SetPlayerTeamMsg ();
		mes.team_id = p_team_id;
		mes.networkPlayer = np;

		NetworkServer.SendToAll (226, mes);
	}

	private void set_player_team(NetworkMessage netMsg)
	{
		// The server has already applied the change in exec_set_player_team, so it skips its own
		// broadcast.
		if (FlexiNetworkManager.is_server ())
			return;
		SetPlayerTeamMsg msg = netMsg.ReadMessage<SetPlayerTeamMsg> ();

		exec_set_player_team (msg.team_id, msg.networkPlayer);
	}

	/// <summary>
	/// Applies a team change. For the local player it updates the player's team, all HUD markers,
	/// the control points and the skin, and warns if the change came during the countdown. For
	/// others it updates their object's team when it exists. Either way, that player's marker is
	/// redrawn against the local team.
	/// </summary>
	private void exec_set_player_team(int p_team_id, int np)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				FPSPlayerNodeFm.playerList [i].team_id = p_team_id;
				if (FlexiNetworkManager.get_default_owner () == np) {
					vp_FPSPlayer.SP.set_team_id (p_team_id);
					refresh_all_player_target_hud ();
					if (FlexiGameMode.is_control_point_pvp_mode ()) {
						FlexiControlPoint.refresh_all_control_points ();
					}
					check_player_team_skin (p_team_id);
					if (FlexiGameController.SP.is_pvp_countdown_started) {
						MineGameController.SP.show_general_message ("The server changed your team!", 3.5f, true, false);
					}
				} else {
					if (FPSPlayerNodeFm.playerList [i].player_obj != null) {
						OtherPlayerController other = FPSPlayerNodeFm.playerList [i].player_obj.GetComponent<OtherPlayerController>();
						other.set_player_team_id(FPSPlayerNodeFm.playerList [i].team_id);
					}
				}
				int my_team_id = FPSPlayerNodeFm.get_my_team_id ();
				refresh_player_target_hud (FPSPlayerNodeFm.playerList [i], my_team_id);
				if (FlexiScoreManager.SP.score_root_obj.activeSelf) {
					FlexiScoreManager.SP.score_root_obj.SendMessage ("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
				}
				break;
			}
		}
	}

	public void check_player_team_skin()
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == FlexiNetworkManager.get_default_owner ()) {
				check_player_team_skin (FPSPlayerNodeFm.playerList [i].team_id);
			}
		}
	}

	/// <summary>
	/// In PvP only, switches the local skin to head1 for team 1 or head4 for team 2. It does
	/// nothing when skin element 6 already equals the team or is -1.
	/// </summary>
	public void check_player_team_skin(int p_team_id)
	{
		if(!FlexiGameMode.is_pvp_mode())
			return;

		if (FmStatSharp.player_skin_ind [6] == p_team_id ||
			FmStatSharp.player_skin_ind [6] == -1)
			return;

		if (p_team_id == 1) {
			FmStatSharp.player_skin_ind = ShopItem.GetSkinInd ("head1");
			vp_FPSPlayer.SP.local_change_skin ();
			FlexiHandWeapons.SP.change_skin ("head1");
		} else if (p_team_id == 2) {
			FmStatSharp.player_skin_ind = ShopItem.GetSkinInd ("head4");
			vp_FPSPlayer.SP.local_change_skin ();
			FlexiHandWeapons.SP.change_skin ("head4");
		}
	}

	/// <summary>
	/// Returns the first slot from 0 to 7 that no roster entry holds, or -1 when all eight are
	/// taken. Example: slots 0, 1 and 3 in use gives 2. An existing entry's own current slot counts
	/// as taken.
	/// </summary>
	private int get_health_obj_index()
	{
		bool used_flag = false;
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < FPSPlayerNodeFm.playerList.Count; j++) {
				if (FPSPlayerNodeFm.playerList [j].health_obj_index == i) {
					used_flag = true;
					break;
				}
			}
			if (used_flag) {
				used_flag = false;
			} else {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Same search for colours, but it falls back to 0 instead of -1 when all eight are taken.
	/// </summary>
	private int get_player_color()
	{
		bool used_flag = false;
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < FPSPlayerNodeFm.playerList.Count; j++) {
				if (FPSPlayerNodeFm.playerList [j].color_id == i) {
					used_flag = true;
					break;
				}
			}
			if (used_flag) {
				used_flag = false;
			} else {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Losing the server before game over counts as a forced disconnect and goes to the results.
	/// After game over it does nothing.
	/// </summary>
	public void OnDisconnectedFromServer()
	{
		UnityEngine.Debug.Log ("OnDisconnectedFromServer yobareta");
		if(!is_game_over){
			FmStatSharp.is_force_disconnect = true;
			FlexiMultiPlayerUtil.is_from_browser = false;
			MineGameController.SP.GoToResult ();
		}
	}

	public void refresh_all_player_target_hud()
	{
		int my_team_id = FPSPlayerNodeFm.get_my_team_id ();
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			refresh_player_target_hud (FPSPlayerNodeFm.playerList[i], my_team_id);
		}
	}

	/// <summary>
	/// Takes the local team from vp_FPSPlayer rather than from the roster.
	/// </summary>
	private void refresh_player_target_hud(int p_np)
	{
		refresh_player_target_hud (FPSPlayerNodeFm.get_player_by_np (p_np), vp_FPSPlayer.SP.get_team_id());
	}
	/// <summary>
	/// Rule mode 2 marks everyone hostile. Team PvP shows teammates as always-visible friendlies
	/// and hides enemies. Other modes mark everyone friendly. The local player, and players without
	/// a spawned object or Target, are skipped.
	/// </summary>
	private void refresh_player_target_hud(FPSPlayerNodeFm entry, int _team_id)
	{
		if (entry == null)
			return;

		if (entry.networkPlayer == FlexiNetworkManager.get_default_owner ())
			return;

		GameObject other_player = FlexiNetworkManager.get_player_obj_in_multi (entry.player_view_id);
		if (other_player == null) {
			return;
		}
		Target other_player_target = other_player.GetComponent<Target> ();
		if (other_player_target == null)
			return;
		if (FlexiGameMode.current_rule_game_mode == 2) {
			other_player_target.clear_indicators ();
			other_player_target.Code = TargetCode.Hostile;
			other_player_target.show_always = false;
			other_player_target.TextTintColor = Color.red;
			other_player_target.OnEnable ();
			other_player_target.Redraw (-1);
		} else if (FlexiGameMode.is_team_base_pvp_mode ()) {
			if (entry.team_id == _team_id) {
				other_player_target.clear_indicators ();
				other_player_target.Code = TargetCode.Friendly;
				other_player_target.show_always = true;
				other_player_target.OnEnable ();
				other_player_target.set_focus ();
				other_player_target.Redraw (-1);
			} else {
				other_player_target.Code = TargetCode.Hostile;
				other_player_target.show_always = false;
				other_player_target.TextTintColor = Color.red;
				other_player_target.deactivate_target ();
				other_player_target.clear_indicators ();
			}
		} else {
			other_player_target.Code = TargetCode.Friendly;
			other_player_target.show_always = true;
			other_player_target.set_focus ();
			other_player_target.Redraw (-1);
		}
	}

	/// <summary>
	/// With d_ticket, the death is reported for ticket accounting: applied directly on the server,
	/// sent as 214 otherwise. Either way it starts the 10-second respawn countdown that
	/// check_respawn runs.
	/// </summary>
	public void self_player_dead(bool d_ticket)
	{
		if (d_ticket) {
			if (FlexiNetworkManager.is_server ()) {
				rpc_dead (FlexiNetworkManager.get_default_owner ());
			} else {
				send_rpc_dead (FlexiNetworkManager.get_default_owner ());
			}
		}
		FlexiGameController.SP.respawn_label.SetActive (true);
		current_respawn_time = 10f;
		FlexiGameController.SP.respawn_label_comp.text = "RESPAWN\n" + current_respawn_time.ToString();
	}

	/// <summary>
	/// Ends a local game. check_respawn then blanks the respawn label.
	/// </summary>
	public void self_player_dead_in_local_game()
	{
		current_respawn_time = 10f;
		is_game_over = true;
	}

	/// <summary>
	/// Edit mode respawns immediately at the start position, with no countdown.
	/// </summary>
	public void self_player_dead_in_edit_mode()
	{
		if (!FlexiNetworkManager.is_client ()) {
			rpc_respawn (FlexiGameController.SP.init_start_pos);
		} else {
			send_client_respown (FlexiNetworkManager.get_default_owner ());
		}
	}

	/// <summary>
	/// Runs each frame while the player is dead. At one second left, the respawn is requested once:
	/// the server respawns its own player at its team spawn, and a client asks the server with 216.
	/// At zero the player leaves the respawn state. Example from 10 s: request at ≤1 s,
	/// start_from_respawn at ≤0 s.
	/// </summary>
	private void check_respawn()
	{
		if (!vp_FPSPlayer.SP.Controller.is_dead)
			return;

		current_respawn_time -= Time.deltaTime;

		if (is_game_over) {
			FlexiGameController.SP.respawn_label_comp.text = string.Empty;
		} else {
			FlexiGameController.SP.respawn_label_comp.text = "RESPAWN\n" + FlexiStrUtil.get_count_down_text(current_respawn_time);
		}
		if (current_respawn_time <= 1f && !is_waiting_respawn_start) {
			if (FlexiNetworkManager.is_server ()) {
				Debug.Log ("local respawn");
				rpc_respawn (FlexiGameController.SP.get_player_spawn_pos (FPSPlayerNodeFm.get_my_team_id ()));
			} else if (FlexiNetworkManager.is_client ()) {
				send_client_respown (FlexiNetworkManager.get_default_owner ());
			}
			is_waiting_respawn_start = true;
		}
		if (current_respawn_time <= 0f) {
			start_from_respawn ();
			is_waiting_respawn_start = false;
		}
	}

	/// <summary>
	/// Returns an empty string for an unknown id, and OnPlayerConnected treats that as "name not
	/// known yet".
	/// </summary>
	private string get_player_name(int np)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				return FPSPlayerNodeFm.playerList [i].playerName;
			}
		}
		return string.Empty;
	}

	private void send_client_respown(int np)
	{
		FlexiMineClientRespawnMtg mes = new FlexiMineClientRespawnMtg();
		mes.networkPlayer = np;
		FlexiNetworkManager.SP.client.Send (216, mes);
	}
	private void command_client_respawn(NetworkMessage netMsg)
	{
		// Uses the sending connection's id and ignores the player id in the message.
		netMsg.ReadMessage<FlexiMineClientRespawnMtg>();
		rpc_client_respawn(netMsg.conn.connectionId);
	}
	/// <summary>
	/// Sends the matching player its team spawn position and clears last_dead_time.
	/// </summary>
	private void rpc_client_respawn(int np)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				send_rpc_respawn (FPSPlayerNodeFm.playerList [i].networkPlayer, FlexiGameController.SP.get_player_spawn_pos (FPSPlayerNodeFm.playerList [i].team_id));
				FPSPlayerNodeFm.playerList [i].last_dead_time = 0f;
			}
		}
	}

	private void respawn_all_players()
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			respawn_player (FPSPlayerNodeFm.playerList [i]);
		}
	}

	/// <summary>
	/// The server's own player respawns locally. Other players are sent 217 with their team's spawn
	/// position.
	/// </summary>
	private void respawn_player(FPSPlayerNodeFm p_node)
	{
		if (p_node.networkPlayer == FlexiNetworkManager.get_default_owner ()) {
			rpc_respawn (FlexiGameController.SP.get_player_spawn_pos (p_node.team_id));
		} else {
			send_rpc_respawn (p_node.networkPlayer, FlexiGameController.SP.get_player_spawn_pos (p_node.team_id));
		}
		p_node.last_dead_time = 0f;
	}

	private void send_rpc_dead(int np)
	{
		FlexiMineDaedMtg mes = new FlexiMineDaedMtg();
		mes.networkPlayer = np;
		FlexiNetworkManager.SP.client.Send (214, mes);
	}
	private void command_rpc_dead(NetworkMessage netMsg)
	{
		netMsg.ReadMessage<FlexiMineDaedMtg>();
		// Charges the death to the sending connection.
		rpc_dead (netMsg.conn.connectionId);
	}
	/// <summary>
	/// Records the death time. Ten tickets are charged only after the ready phase, outside PvP, and
	/// when at least 15 seconds of round time separate the join from the death. Example: joined at
	/// 300, died at 290 gives 10, so no charge; died at 280 gives 20, which is charged. The server
	/// publishes the ticket count even without a charge, and ends the match at zero or below.
	/// </summary>
	private void rpc_dead(int np)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				FPSPlayerNodeFm.playerList [i].last_dead_time = Time.realtimeSinceStartup;
				if(FlexiGameController.ready_time <= 0 && Mathf.Abs(FPSPlayerNodeFm.playerList[i].connected_round_time - round_time) >= 15f && !FlexiGameMode.is_pvp_mode()){
					team_ticket -= 10;
				}
				if(FlexiNetworkManager.is_server()){
					rpc_chg_ticket(team_ticket);
					send_rpc_chg_ticket(team_ticket);
				}
				if(team_ticket <= 0 && FlexiNetworkManager.is_server()){
					rpc_game_over(FlexiScoreManager.team_destroy_points);
					send_game_over(FlexiScoreManager.team_destroy_points);
				}
			}
		}
	}

	/// <summary>
	/// Rebroadcasts the current ticket count without changing it.
	/// </summary>
	public void refresh_rpc_chg_ticket()
	{
		send_rpc_chg_ticket (team_ticket);
	}

	private void send_rpc_chg_ticket(int t_tk)
	{
		FlexiMineChgTicketMtg mes = new FlexiMineChgTicketMtg();
		mes.ticket = t_tk;
		NetworkServer.SendToAll (215, mes);
	}
	private void client_rpc_chg_ticket(NetworkMessage netMsg)
	{
		FlexiMineChgTicketMtg msg = netMsg.ReadMessage<FlexiMineChgTicketMtg>();
		rpc_chg_ticket (msg.ticket);
	}
	private void rpc_chg_ticket(int t_tk)
	{
		ui_team_scores.SP.set_team_ticket (t_tk);
	}

	private void send_rpc_respawn(int np, Vector3 p_pos)
	{
		FlexiMineRpcRespawnMtg mes = new FlexiMineRpcRespawnMtg();
		mes.spawn_pos = p_pos;
		// Sent only to that player's connection, not broadcast.
		NetworkServer.SendToClient (np, 217, mes);
	}
	private void client_rpc_respawn(NetworkMessage netMsg)
	{
		FlexiMineRpcRespawnMtg msg = netMsg.ReadMessage<FlexiMineRpcRespawnMtg>();
		rpc_respawn (msg.spawn_pos);
	}
	/// <summary>
	/// Restores the selected cursor weapon before respawning. PvP also resets all weapons.
	/// </summary>
	private void rpc_respawn(Vector3 p_pos)
	{
		vp_FPSPlayer.SP.set_current_weapon (UserPlayer.current_cursor_index);
		vp_FPSPlayer.SP.respawn (p_pos);
		if (FlexiGameMode.is_pvp_mode ()) {
			vp_FPSCamera.SP.reset_all_weapons ();
		}
	}

	private void start_from_respawn()
	{
		FlexiGameController.SP.respawn_label.SetActive (false);
		vp_FPSPlayer.SP.gameObject.SendMessage ("start_from_respawn", SendMessageOptions.DontRequireReceiver);
	}

	public void send_game_over(int t_dp)
	{
		send_game_over (t_dp, 0);
	}
	/// <summary>
	/// The latch lets only the first call per match broadcast, so later calls with a different
	/// message are dropped.
	/// </summary>
	public void send_game_over(int t_dp, int p_mes)
	{
		if (is_game_over_sent)
			return;
		is_game_over_sent = true;

		GameOverMsg mes = new GameOverMsg();
		mes.destroy_point = t_dp;
		mes.game_over_mes = p_mes;
		NetworkServer.SendToAll (213, mes);
	}
	private void client_game_over(NetworkMessage netMsg)
	{
		// The server has already applied game over before broadcasting, so it skips its own
		// message.
		if(FlexiNetworkManager.is_server()) return;
		GameOverMsg msg = netMsg.ReadMessage<GameOverMsg>();
		rpc_game_over (msg.destroy_point, msg.game_over_mes);
	}
	public void rpc_game_over(int t_dp)
	{
		rpc_game_over (t_dp, 0);
	}
	/// <summary>
	/// Stores the final destroy points and sets is_game_over. That flag blanks the respawn text and
	/// stops OnDisconnectedFromServer from treating a disconnect as forced.
	/// </summary>
	public void rpc_game_over(int t_dp, int p_mes)
	{
		Debug.Log ("[GameOver] rpc_game_over");
		FlexiScoreManager.team_destroy_points = t_dp;
		is_game_over = true;
		MineGameController.SP.GameOver2 ();
		if (p_mes == GAME_OVER_MESSAGE_AUTO) {
			MineGameController.SP.show_game_over ();
		} else if (p_mes == GAME_OVER_MESSAGE_SUCCESS) {
			MineGameController.SP.show_game_success ();
		} else if (p_mes == GAME_OVER_MESSAGE_VICTORY) {
			MineGameController.SP.show_game_victory ();
		} else if (p_mes == GAME_OVER_MESSAGE_DEFEAT) {
			MineGameController.SP.show_game_defeat ();
		} else if (p_mes == GAME_OVER_MESSAGE_DRAW) {
			MineGameController.SP.show_game_draw ();
		} else {
			MineGameController.SP.show_game_over ();
		}
	}

	private void rpc_ready_time (float rt)
	{
		// When this message ends the ready phase (positive to zero or below), it shows the same
		// start UI as LateUpdate. LateUpdate's countdown runs only while ready_time is positive,
		// so the start UI is not shown a second time.
		if (FlexiGameController.ready_time > 0 && rt <= 0) {
			flexi_game_ui_cs.SP.show_game_start_mes ();
			FlexiGameController.SP.hide_ready_items ();
			Debug.Log ("rpc_ready_time end / ready_time " + rt);
		}
		FlexiGameController.ready_time = rt;
	}
	private void rpc_round_time (float rt)
	{
		round_time = rt;
		round_time_label_comp.text = FlexiStrUtil.get_time_text (round_time);
	}

	private void send_im_ready()
	{
		if (FlexiNetworkManager.is_server ()) {
			rpc_rev_ready (FlexiNetworkManager.get_default_owner ());
		} else {
			send_rev_ready ();
		}
	}

	private void send_rev_ready()
	{
		RevReadyMsg msg = new RevReadyMsg();
		msg.networkPlayer = FlexiNetworkManager.get_default_owner();
		FlexiNetworkManager.SP.client.Send(212, msg);
	}

	// server only handler
	private void command_rev_ready(NetworkMessage netMsg)
	{
		// Marks the sending connection as ready.
		netMsg.ReadMessage<RevReadyMsg> ();
		rpc_rev_ready (netMsg.conn.connectionId);
	}

	/// <summary>
	/// Marks the player ready and ends the ready phase once every roster entry is ready, then
	/// broadcasts the zeroed clock. An unknown id marks nobody. An empty roster counts as all
	/// ready.
	/// </summary>
	private void rpc_rev_ready(int np)
	{
		bool is_all_ready = true;
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				FPSPlayerNodeFm.playerList [i].is_ready = true;
			}
			if (FPSPlayerNodeFm.playerList [i].is_ready == false) {
				is_all_ready = false;
			}
		}
		if (is_all_ready) {
			rpc_ready_time (0f);
			send_sync_time();
		}
	}

	/// <summary>
	/// Tracks each player's first spawn in two stages. While init_spawn_pos is zero, it records the
	/// player's position once the player is more than one unit from the fixed point (20, 4, 67).
	/// After that, once the player moves more than one unit from the recorded position, a remote
	/// player is put on layer 25 and the load is marked done.
	/// </summary>
	private void check_players()
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].init_spawn_pos == Vector3.zero) {
				if (FPSPlayerNodeFm.playerList [i].player_obj && !FPSPlayerNodeFm.playerList [i].init_pos_detected) {
					Vector3 dif =  new Vector3(20.0f,4.0f,67.0f) - FPSPlayerNodeFm.playerList [i].player_obj.transform.position;
					if (dif.magnitude > 1.0f) {
						FPSPlayerNodeFm.playerList [i].init_spawn_pos = FPSPlayerNodeFm.playerList [i].player_obj.transform.position;
						FPSPlayerNodeFm.playerList [i].init_pos_detected = true;
					}
				}
			} else if (!FPSPlayerNodeFm.playerList [i].init_load_done && FPSPlayerNodeFm.playerList [i].init_pos_detected) {
				if (Vector3.Distance (FPSPlayerNodeFm.playerList [i].init_spawn_pos, FPSPlayerNodeFm.playerList [i].player_obj.transform.position) > 1.0f) {
					if (FPSPlayerNodeFm.playerList [i].networkPlayer != FlexiNetworkManager.get_default_owner ()) {
						FPSPlayerNodeFm.playerList [i].player_obj.layer = 25;
					}
					FPSPlayerNodeFm.playerList [i].init_load_done = true;
				}
			}
		}
	}

	void send_rpc_chat_mes(string p_str, int np, int team_id)
	{
		ChatMesMsg mes = new ChatMesMsg();
		mes.message = p_str;
		mes.networkPlayer = np;
		mes.team_id = team_id;
		
		FlexiNetworkManager.SP.client.Send (219, mes);
	}

	// server only
	public void command_rpc_chat_mes(NetworkMessage netMsg)
	{
		// Relays the message to every other live connection, using the sender's connection id,
		// then shows it on the server. The sender already showed its own line in send_chat_mes.
		ChatMesMsg msg = netMsg.ReadMessage<ChatMesMsg>();
		ChatMesMsg _mes = new ChatMesMsg ();
		_mes.message = msg.message;
		_mes.networkPlayer = netMsg.conn.connectionId;
		_mes.team_id = msg.team_id;
		for (int i = 0; i < NetworkServer.connections.Count; i++) {
			if (NetworkServer.connections [i] != null &&
			    NetworkServer.connections [i].connectionId != netMsg.conn.connectionId) {
				NetworkServer.connections [i].Send (220, _mes);
			}
		}
		rpc_chat_mes (_mes.message, _mes.networkPlayer, _mes.team_id);
	}

	public void client_rpc_chat_mes (NetworkMessage netMsg)
	{
		ChatMesMsg msg = netMsg.ReadMessage<ChatMesMsg>();
		rpc_chat_mes (msg.message, msg.networkPlayer, msg.team_id);
	}

	/// <summary>
	/// Shows the line under the roster name for np. Messages from an unknown id are dropped.
	/// </summary>
	private void rpc_chat_mes(string p_str, int np, int p_team_id)
	{
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			if (FPSPlayerNodeFm.playerList [i].networkPlayer == np) {
				FlexiChatManager.SP.output_chat_log (FPSPlayerNodeFm.playerList [i].playerName, p_str, p_team_id, np);
			}
		}
	}

	/// <summary>
	/// Shows the line locally first, then sends it to the server unless this is a local game.
	/// </summary>
	public void send_chat_mes (string p_str, int p_team_id)
	{
		FlexiChatManager.SP.output_chat_log (playerName, p_str, p_team_id, FlexiNetworkManager.get_default_owner());
		if (!FlexiNetworkManager.is_local_game ()) {
			send_rpc_chat_mes (p_str, FlexiNetworkManager.get_default_owner (), p_team_id);
		}
	}
	public void start_chat_input()
	{
		FlexiChatManager.SP.start_input (false);
	}
	public void start_team_chat_input ()
	{
		FlexiChatManager.SP.start_input (true);
	}
	/// <summary>
	/// Server only. Pushes the current PvP phase to every live connection.
	/// </summary>
	public void send_sync_game_stats_to_all()
	{
		if (!FlexiNetworkManager.is_server ())
			return;
		for (int i = 0; i < NetworkServer.connections.Count; i++) {
			if (NetworkServer.connections [i] != null) {
				send_sync_game_stats(NetworkServer.connections[i]);
			}
		}
	}
	public void send_sync_game_stats(NetworkConnection conn)
	{
		SyncGameStatsMsg msg = new SyncGameStatsMsg();
		msg.is_lock_move = vp_FPSPlayer.SP.Controller.is_lock_move;
		msg.is_pvp_countdown_started = FlexiGameController.SP.is_pvp_countdown_started;
		msg.ready_time = FlexiGameController.ready_time;
		conn.Send (230, msg);
	}
	/// <summary>
	/// Brings a client in line with the server's PvP phase: movement lock and countdown flag. If
	/// the countdown has started, it replays exec_start_pvp_countdown, which skips the banner when
	/// this client's ready time is already zero. Otherwise buff 0 is applied while waiting.
	/// </summary>
	private void client_sync_game_stats(NetworkMessage netMsg)
	{
		if (FlexiNetworkManager.is_server ())
			return;
		SyncGameStatsMsg msg = netMsg.ReadMessage<SyncGameStatsMsg> ();
		vp_FPSPlayer.SP.Controller.is_lock_move = msg.is_lock_move;
		FlexiGameController.SP.is_pvp_countdown_started = msg.is_pvp_countdown_started;
		if (msg.is_pvp_countdown_started) {
			exec_start_pvp_countdown ();
		} else if (FlexiGameController.is_pvp_waiting ()) {
			FlexiBuffManager.SP.add_buff (0);
		}
		// Outside PvP, shows the ready UI with the server's remaining time.
		if(msg.ready_time > 0f && !FlexiGameMode.is_pvp_mode ()){
			FlexiGameController.SP.rpc_show_ready_items(msg.ready_time);
		}
	}
	/// <summary>
	/// Shows the message locally, then, unless in a local game, broadcasts it with the same display
	/// settings as 251.
	/// </summary>
	public void disp_and_send_general_messasge(string p_mes, float p_fade_time, bool p_is_type_writer = false, bool p_is_flickering = true, bool p_is_spawn_effect = false)
	{
		MineGameController.SP.show_general_message (p_mes, p_fade_time, p_is_type_writer, p_is_flickering, p_is_spawn_effect);
		if (FlexiNetworkManager.is_local_game ())
			return;
		GeneralMessageMsg mes = new GeneralMessageMsg();
		mes.message = p_mes;
		mes.fade_time = p_fade_time;
		mes.is_type_writer = p_is_type_writer;
		mes.is_flickering = p_is_flickering;
		mes.is_spawn_effect = p_is_spawn_effect;

		NetworkServer.SendToAll (251, mes);
	}
	private void client_general_message(NetworkMessage netMsg)
	{
		// The server has already shown the message, so it skips its own broadcast.
		if (FlexiNetworkManager.is_server ())
			return;
		GeneralMessageMsg msg = netMsg.ReadMessage<GeneralMessageMsg> ();
		MineGameController.SP.show_general_message (msg.message, msg.fade_time, msg.is_type_writer, msg.is_flickering, msg.is_spawn_effect);
	}
}
