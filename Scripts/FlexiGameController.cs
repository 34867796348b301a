/*
 * Runs the play scene's keyboard controls and relays block edits, chunk damage and the pre-round
 * ready screen between peers as UNET messages. Awake stores the instance in the static SP and
 * registers the message handlers. Static helpers such as chunk_set_block and exec_map_scan reach
 * instance state through SP, so they depend on Awake having run. Changes are applied locally first
 * and then sent on, and the is_rpc flag and the is_server checks in the client handlers stop a
 * change from being applied twice or sent back out. Spawn points follow the current rule mode, and
 * the A* grid is recentred and rescanned around the player.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.Networking;
using UnityEngine.UI;

public class FlexiGameController : MonoBehaviour {
	/// <summary>
	/// Each Awake overwrites this, so static calls reach whichever controller woke last.
	/// </summary>
	public static FlexiGameController SP;
	public GameObject PrefabSyncInfo;
	public GameObject i_prefabMultiPreviewObjCube;
	public GameObject i_weapon_cube_obj;
	public GameObject cursor_cube_obj;
	public GameObject ready_button_obj;
	public GameObject ready_time_label;
	public UnityEngine.UI.Text ready_time_label_comp;
	public GameObject respawn_label;
	public UnityEngine.UI.Text respawn_label_comp;

	/// <summary>
	/// Set from the value passed to exec_show_ready_times and reset to 0 by hide_ready_items.
	/// </summary>
	public static float ready_time;
	public Vector3 init_start_pos;
	/// <summary>
	/// Corner of the scan box. Vector3.zero doubles as "not set", so a start at the world origin
	/// leaves the scan keys in manage_key_inputs inactive.
	/// </summary>
	public Vector3 edit_start_block_pos = Vector3.zero;
	/// <summary>
	/// Extent added to edit_start_block_pos to get the far corner; manage_scan_area_scale keeps
	/// every component at zero or above.
	/// </summary>
	public Vector3 scan_area_scale = Vector3.zero;

	public static GameObject[] player_spawn_objs;
	public static GameObject[] enemy_spawn_objs;
	public static GameObject[] spawn_objs;
	public static GameObject[] other_player_objs;
	public static GameObject[] satellite_objs;

	public static GameObject[] exist_zombie_objs;
	public bool is_gene_zombie;

	public static float passed_time;
	public static int map_scan_interval = 120;
	public static bool is_map_changed;
	public static float last_map_scan_time;
	/// <summary>
	/// Starts true and is cleared by exec_map_scan, which also stamps last_map_scan_time with
	/// passed_time.
	/// </summary>
	public static bool need_scan = true;

	/// <summary>
	/// Chunk position where the A* grid was last centred, in the units get_chunk_pos returns; both
	/// start at 0 and are compared in update_player_astar.
	/// </summary>
	private float astar_chunk_x;
	private float astar_chunk_z;

	public AstarPath astar_comp;

	public bool is_pvp_countdown_started = false;
	public static GameObject preview_obj;

	//debug
	public static void reset_other_players() {
		// FindGameObjectsWithTag returns only active objects, so inactive players are left out of
		// the refreshed array.
		other_player_objs = GameObject.FindGameObjectsWithTag ("other_player");
	}
	/// <summary>
	/// Handler ids must match the senders below: 218 pairs with send_show_ready_times, 231 with
	/// send_chunk_set_block, and 203/204 with send_rpc_damage. The server handler is registered on
	/// every networked peer, the three client handlers only with a client connection, and a local
	/// game registers none.
	/// </summary>
	void Awake () {
		SP = this;

		MyWorld.init_static_vals ();

		if (!FlexiNetworkManager.is_local_game ()) {
			if(FlexiNetworkManager.is_client()) {
				FlexiNetworkManager.SP.client.RegisterHandler(218, client_show_ready_times);
				FlexiNetworkManager.SP.client.RegisterHandler(231, client_chunk_set_block);	
				FlexiNetworkManager.SP.client.RegisterHandler(204, client_rpc_damage);
			}
			NetworkServer.RegisterHandler(203, command_rpc_damage);	
		}
	}

	void Start () {
		// Only a server or a local game creates the sync object. NetworkServer.Spawn replicates
		// the server's copy to clients, so clients don't instantiate their own, and in a local
		// game it stays a plain local instance.
		if (!FlexiNetworkManager.is_client()) {
			GameObject obj = (GameObject)Instantiate (PrefabSyncInfo, Vector3.zero, Quaternion.identity);
			if(FlexiNetworkManager.is_server()) {
				NetworkServer.Spawn(obj);
			}
		}
		SP.respawn_label.SetActive (false);
	}

	void Update () {
		manage_key_inputs ();	
	}


	void manage_key_inputs() {
		// While the player can't move, every key below is ignored, including slot and edit keys.
		if (FmStatSharp.is_player_no_move) {
			return;
		}
		if(FmStatSharp.is_edit_mode && Input.GetKeyDown(KeyCode.L)) {
			flexi_game_ui_cs.SP.toggle_block_mode();
		}
	
		if (Input.GetKeyDown (KeyCode.F)) {
			if(!vp_FPSPlayer.SP.Controller.is_fly) {
				vp_FPSPlayer.SP.Controller.FlyOn();
			} else {
				vp_FPSPlayer.SP.Controller.FlyOff();
			}
		}

		// Slots wrap within 1–8: NextSlot at 8 goes to 1 and PreviousSlot at 1 goes to 8;
		// otherwise the index moves by one.
		if (cInput.GetKeyDown("NextSlot")) {
			if(UserPlayer.current_cursor_index == 8) {
				vp_FPSPlayer.SP.set_current_weapon(1);
			} else {
				vp_FPSPlayer.SP.set_current_weapon(UserPlayer.current_cursor_index +1);
			} 
		}
		else if (cInput.GetKeyDown("PreviousSlot")) {
			if(UserPlayer.current_cursor_index == 1) {
				vp_FPSPlayer.SP.set_current_weapon(8);
			} else {
				vp_FPSPlayer.SP.set_current_weapon(UserPlayer.current_cursor_index -1);
			}
		}

		if (cInput.GetKeyDown("Pause") && !FmStatSharp.is_dedicated) {
			flexi_game_ui_cs.SP.goto_edit_mode();
		}

		// item selecting
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			vp_FPSPlayer.SP.set_current_weapon(1);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {
			vp_FPSPlayer.SP.set_current_weapon(2);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			vp_FPSPlayer.SP.set_current_weapon(3);
		}
		if (Input.GetKeyDown(KeyCode.Alpha4)) {
			vp_FPSPlayer.SP.set_current_weapon(4);
		}
		if (Input.GetKeyDown(KeyCode.Alpha5)) {
			vp_FPSPlayer.SP.set_current_weapon(5);
		}
		if (Input.GetKeyDown(KeyCode.Alpha6)) {
			vp_FPSPlayer.SP.set_current_weapon(6);
		}
		if (Input.GetKeyDown(KeyCode.Alpha7)) {
			vp_FPSPlayer.SP.set_current_weapon(7);
		}
		if (Input.GetKeyDown(KeyCode.Alpha8)) {
			vp_FPSPlayer.SP.set_current_weapon(8);
		}

		// Scan-box keys work only with set block 208 selected and a start corner set. The arrows
		// change x and z, the bracket keys change y, and P scans from the start corner to the
		// start plus the current scale.
		if (UserPlayer.current_set_block == 208 && edit_start_block_pos != Vector3.zero) {
			if(Input.GetKeyDown(KeyCode.UpArrow)) {
				manage_scan_area_scale(new Vector3(0f, 0f, 1f));
			}
			if(Input.GetKeyDown(KeyCode.DownArrow)) {
				manage_scan_area_scale(new Vector3(0f, 0f, -1f));
			}
			if(Input.GetKeyDown(KeyCode.RightArrow)) {
				manage_scan_area_scale(new Vector3(1f, 0f, 0f));
			}
			if(Input.GetKeyDown(KeyCode.LeftArrow)) {
				manage_scan_area_scale(new Vector3(-1f, 0f, 0f));
			}
			if(Input.GetKeyDown(KeyCode.LeftBracket)) {
				manage_scan_area_scale(new Vector3(0f, 1f, 0f));
			}
			if(Input.GetKeyDown(KeyCode.RightBracket)) {
				manage_scan_area_scale(new Vector3(0f, -1f, 0f));
			}
			if(Input.GetKeyDown(KeyCode.P)) {
				FlexiPlanUtil.exec_scan_area(edit_start_block_pos, edit_start_block_pos + scan_area_scale);
			}
		}
	}

	/// <summary>
	/// Adds the step, then clamps each axis at zero. For example, scale (2,1,0) plus (0,-1,0) gives
	/// (2,0,0), and another (0,-1,0) step leaves y at 0.
	/// </summary>
	void manage_scan_area_scale(Vector3 p_scale) {
		scan_area_scale += p_scale;
		scan_area_scale = new Vector3 (Mathf.Max (0f, scan_area_scale.x),
		                              Mathf.Max (0f, scan_area_scale.y),
		                              Mathf.Max(0f, scan_area_scale.z));
	}

	/// <summary>
	/// Server-side broadcast to every connection, handled by client_chunk_set_block.
	/// </summary>
	void send_chunk_set_block(int p_block, int x, int y, int z) {
		FlexiRemoteMsg.ChunkSetBlockMsg chunk_set_block_info = new FlexiRemoteMsg.ChunkSetBlockMsg();
		chunk_set_block_info.block = p_block;
		chunk_set_block_info.x = x;
		chunk_set_block_info.y = y;
		chunk_set_block_info.z = z;
		NetworkServer.SendToAll(231, chunk_set_block_info);
	}

	void client_chunk_set_block(NetworkMessage netMsg) {
		// A host also receives its own broadcast. chunk_set_block already applied the change
		// before sending, so returning here keeps it from being applied twice.
		if (FlexiNetworkManager.is_server ()) {
			return;
		}
		var msg = netMsg.ReadMessage<FlexiRemoteMsg.ChunkSetBlockMsg>();
		chunk_set_block (msg.block, msg.x, msg.y, msg.z, true);
	}

	/// <summary>
	/// Writes one block at world coordinates, marks its chunk and field for update and saving, and
	/// refreshes neighbouring chunks within Chunk.CHUNK_UPD_DIS. is_rpc is true for changes that
	/// arrive as messages, which stops them from being broadcast again.
	/// </summary>
	public static void chunk_set_block(int p_block, int x, int y, int z, bool is_rpc) {
		MyField field = MyWorld.getField(x, y, z);
		// Coordinates outside any field are dropped with no error.
		if(field == null) {	
			return;
		}

		// On a server or in a local game the field must already be loaded; clients apply the
		// change even when it is not.
		if(!FlexiNetworkManager.is_client() && !field.loaded) {
			return;
		}

		Vector3 u_chunk_pos = MyWorld.get_chunk_pos(new Vector3(x, y, z));
		Chunk chunk = MyWorld.getChunk(u_chunk_pos.x, u_chunk_pos.y, u_chunk_pos.z);
		MyWorld.setBlock (x, y, z, p_block);

		chunk.needBlockUpdate = true;
		chunk.needItemUpdate = true;
		chunk.needWaterUpdate = true;
		chunk.update_priority = 1;
		chunk.is_changed = true;
		
		field.need_update = true;
		field.need_save = true;
		
		MyWorld.update_next_chunks (u_chunk_pos, p_block, new Vector3 (x, y, z), true, true, Chunk.CHUNK_UPD_DIS);

		// Only edits that started locally in a networked game are sent on. They go through SP, so
		// this static method needs the controller instance.
		if (!FlexiNetworkManager.is_local_game () && !is_rpc) {
			SP.send_chunk_set_block(p_block, x, y, z);
		}
	}

	public Vector3 get_enemy_spawn_pos2() {
		// Null or empty spawn arrays fall back to the fixed point (10,10,10), here and in the two
		// getters below.
		if (enemy_spawn_objs == null || enemy_spawn_objs.Length <= 0) {
			return new Vector3 (10f, 10f, 10f);
		}

		// Picks a random entry. With 3 points and a random value of 0.5, floor(0.5 × 3) = 1
		// selects the second point.
		int obj_index = Mathf.FloorToInt (Random.Range (0f, 1f) * enemy_spawn_objs.Length);
		return enemy_spawn_objs [obj_index].transform.position;
	}

	public Vector3 get_player_spawn_pos() {
		return get_player_spawn_pos (-1);
	}

	public Vector3 get_player_spawn_pos(int p_team_id) {
		// Deathmatch draws from the combined spawn_objs. In team-based PvP every team id except 1,
		// including the default -1, uses enemy spawns. Team 1 and all other modes use player
		// spawns.
		if (FlexiGameMode.current_rule_game_mode == FlexiGameMode.GAME_MODE_DEATHMATCH) {
			return get_spawn_pos_from_both();
		} else if(FlexiGameMode.is_team_base_pvp_mode()) {
			if(p_team_id != 1) {
				return get_enemy_spawn_pos2();
			}
		}

		if (player_spawn_objs == null || player_spawn_objs.Length <= 0) {
			return new Vector3 (10f, 10f, 10f);
		}
		
		int obj_index = Mathf.FloorToInt (Random.Range (0f, 1f) * player_spawn_objs.Length);
		return player_spawn_objs [obj_index].transform.position;
	}

	public Vector3 get_spawn_pos_from_both() {
		if (spawn_objs == null || spawn_objs.Length <= 0) {
			return new Vector3 (10f, 10f, 10f);
		}

		int obj_index = Mathf.FloorToInt (Random.Range (0f, 1f) * spawn_objs.Length);
		return spawn_objs [obj_index].transform.position;
	}

	public void execute_undo() {
		if (FmStatSharp.is_edit_mode) {
			FlexiPlanUtil.execute_undo();
		}
	}

	//RPC
	public void send_rpc_damage(float dmg, Vector3 pos) {
		FlexiRemoteMsg.ChunkDamageMsg chunk_damage_info = new FlexiRemoteMsg.ChunkDamageMsg();
		chunk_damage_info.dmg = dmg;
		chunk_damage_info.pos = pos;
		// A client sends 203 to the server, which relays it through command_rpc_damage. A server
		// or local game broadcasts 204 directly. This method itself does not apply the damage.
		if (FlexiNetworkManager.is_client ()) {
			FlexiNetworkManager.SP.client.Send(203, chunk_damage_info);	
		} else {
			NetworkServer.SendToAll(204, chunk_damage_info);	
		}
	}

	public void command_rpc_damage(NetworkMessage netMsg) {
		var msg = netMsg.ReadMessage<FlexiRemoteMsg.ChunkDamageMsg>();
		FlexiRemoteMsg.ChunkDamageMsg chunk_damage_info = new FlexiRemoteMsg.ChunkDamageMsg();
		chunk_damage_info.dmg = msg.dmg;
		chunk_damage_info.pos = msg.pos;
		
		// Relays to every non-null connection except the sender's, then applies the damage on the
		// server itself.
		for (int sc_i = 0; sc_i < NetworkServer.connections.Count; sc_i++) {
			if (NetworkServer.connections [sc_i] != null && 
			    NetworkServer.connections [sc_i].connectionId != netMsg.conn.connectionId) {
				NetworkServer.connections [sc_i].Send (204, chunk_damage_info);
			}
		}
		MyWorld.chunk_damage(chunk_damage_info.dmg, chunk_damage_info.pos, true);
	}

	public void client_rpc_damage(NetworkMessage netMsg) {
		var msg = netMsg.ReadMessage<FlexiRemoteMsg.ChunkDamageMsg>();
		MyWorld.chunk_damage (msg.dmg, msg.pos, true);
	}

	/// <summary>
	/// True in a PvP rule mode until is_pvp_countdown_started is set; non-PvP modes never wait.
	/// </summary>
	public static bool is_pvp_waiting() {
		if (FlexiGameMode.is_pvp_mode () && !SP.is_pvp_countdown_started) {
			return true;
		}
		return false;	
	}

	public void refresh_slots() {
		ugui_ingame_menu.SP.refresh_slot (100);
		ugui_ingame_menu.SP.refresh_slot (101);
		ugui_ingame_menu.SP.refresh_slot (102);
		ugui_ingame_menu.SP.refresh_slot (103);
		ugui_ingame_menu.SP.refresh_slot (104);
		ugui_ingame_menu.SP.refresh_slot (105);
		ugui_ingame_menu.SP.refresh_slot (106);
		ugui_ingame_menu.SP.refresh_slot (107);
		for (int i = 0; i < 32; i++) {
			ugui_ingame_menu.SP.refresh_slot (i);
		}
	}

	public void save_weapon_slots() {
		// The dialog gets this GameObject and the string "exec_save_weapon_slots", so keep that
		// string in step with the method name below.
		FlexiDialogManager.SP.yes_no_dialog.set_info_and_show ("Are you sure you want to save weapon locations?", "OK", "CANCEL", gameObject, "exec_save_weapon_slots", string.Empty);

	}

	public void exec_save_weapon_slots() {
		UserPlayer.local_player.save_weapon_slot_pos ();
	}

	public void manage_preview_obj() {
		// Rebuilds the preview only when block 104 is selected and a plan file path is set; any
		// other selection destroys it.
		if (UserPlayer.current_set_block == 104 && FmStatManager.current_plan_file_path != string.Empty) {
			GameObject.DestroyImmediate(preview_obj);
			preview_obj = FlexiObjectSpawn.load_plan_to_chunk (SP.i_prefabMultiPreviewObjCube, FmStatManager.current_plan_file_path, new Vector3(10, -100, 10), false);
			// The preview keeps its world rotation when re-parented, so the cursor's rotation is
			// reset first to leave the preview unrotated relative to it.
			SP.cursor_cube_obj.transform.rotation = Quaternion.Euler(Vector3.zero);
			preview_obj.transform.parent = SP.cursor_cube_obj.transform;
			preview_obj.transform.localPosition = new Vector3 (0.5f, -0.5f, 0.5f);		
		} else {
			GameObject.Destroy(preview_obj);
		}
	}

	public static void refresh_preview_obj() {
		SP.manage_preview_obj ();
	}

	/// <summary>
	/// The scan runs only outside PvP and not on a client, but the bookkeeping below runs on every
	/// call: need_scan is cleared, the time is stamped and the camera flag is set.
	/// </summary>
	public static void exec_map_scan() {
		Debug.Log ("A* Scan");
		if (!FlexiGameMode.is_pvp_mode () && !FlexiNetworkManager.is_client ()) {
			SP.astar_comp.Scan ();
		}

		need_scan = false;
		last_map_scan_time = passed_time;
		vp_FPSCamera.SP.is_stay_mouse = true;
	}

	/// <summary>
	/// Casts the first graph to LayerGridGraph, moves its centre and sets width and depth,
	/// truncated to whole nodes. UpdateSizeFromWidthDepth then recomputes the graph's size from
	/// those counts.
	/// </summary>
	public void set_astar_pos(float x, float y, float z, float width, float depth) {
		((astar_comp.astarData.graphs[0] as LayerGridGraph).center).x = (x);
		((astar_comp.astarData.graphs[0] as LayerGridGraph).center).y = (y);
		((astar_comp.astarData.graphs[0] as LayerGridGraph).center).z = (z);
		((astar_comp.astarData.graphs[0] as LayerGridGraph).width) = (int)(width);
		(astar_comp.astarData.graphs[0] as LayerGridGraph).depth = (int)(depth);
		(astar_comp.astarData.graphs[0] as LayerGridGraph).UpdateSizeFromWidthDepth();
	}

	public void update_player_astar() {
		Vector3 u_chunk_pos = get_player_chunk_pos ();
		// Recentres once the x and z differences add up to 4 or more. From stored (0,0), chunk
		// position (2,-2) gives 2+2 = 4 and triggers a rescan, while (1,2) gives 3 and doesn't.
		// The grid is centred on the player's x and z at height 0, with width and depth of 3 ×
		// MyWorld.CHUNKSZ.
		if (Mathf.Abs (astar_chunk_x - u_chunk_pos.x) + Mathf.Abs (astar_chunk_z - u_chunk_pos.z) >= 4) {
			astar_chunk_x = u_chunk_pos.x;
			astar_chunk_z = u_chunk_pos.z;
			set_astar_pos (vp_FPSPlayer.SP.gameObject.transform.position.x, 0f, vp_FPSPlayer.SP.gameObject.transform.position.z, 3 * MyWorld.CHUNKSZ, 3 * MyWorld.CHUNKSZ);
			exec_map_scan();
		}
	}

	public static Vector3 get_player_chunk_pos() {
		return MyWorld.get_chunk_pos(vp_FPSPlayer.SP.gameObject.transform.position);
	}

	/// <summary>
	/// Ends the ready phase: clears ready_time, triggers mission object spawning when that manager
	/// exists, hides the ready widgets and respawn label, and starts the in-game music before the
	/// player goes.
	/// </summary>
	public void hide_ready_items() {
		ready_time = 0f;
		if (FlexiMissionManager.SP != null) {
			FlexiMissionManager.SP.manage_ingame_mission_obj_spawn ();
		} else {
			Debug.Log ("FlexiMissionManager.SP is null");
		}
		ready_button_obj.SetActive (false);
		ready_time_label.SetActive (false);
		respawn_label.SetActive (false);
		FlexiBgmManager.SP.start_ingame_bgm ();

		vp_FPSPlayer.SP.ready_go ();
	}

	void send_show_ready_times(float p_time) {
		FlexiRemoteMsg.ShowReadyTimesMtg time_msg = new FlexiRemoteMsg.ShowReadyTimesMtg ();
		time_msg.ready_time = p_time;
		
		NetworkServer.SendToAll(218, time_msg);
	}

	void client_show_ready_times(NetworkMessage netMsg) {
		// A host already ran exec_show_ready_times in rpc_show_ready_items before broadcasting, so
		// it skips its own message.
		if (FlexiNetworkManager.is_server ()) {
			return;
		}

		var time_msg = netMsg.ReadMessage<FlexiRemoteMsg.ShowReadyTimesMtg>();
		exec_show_ready_times (time_msg.ready_time);
	}

	/// <summary>
	/// Shows the ready widgets and clears every player's is_ready flag. SendMessage calls
	/// show_game_prepare on this GameObject's components and raises no error when none defines it.
	/// </summary>
	void exec_show_ready_times(float p_time) {
		ready_time = p_time;
		ready_button_obj.SetActive (true);
		ready_time_label.SetActive (true);
		unready_all ();
		
		FlexiBgmManager.SP.exec_trigger ("Ready");
		SendMessage("show_game_prepare", SendMessageOptions.DontRequireReceiver);

	}


	/// <summary>
	/// Starts the ready phase here, and on a server also broadcasts 218 so clients run the same
	/// steps.
	/// </summary>
	public void rpc_show_ready_items(float p_time) {
		exec_show_ready_times (p_time);

		if (FlexiNetworkManager.is_server ()) {
			send_show_ready_times(p_time);
		}
	}

	public void unready_all() {
		for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++) {
			FPSPlayerNodeFm.playerList[i].is_ready = false;
		}
	}
}
