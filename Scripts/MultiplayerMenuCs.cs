// The game's MultiplayerMenuCs: the "MenuController" of the multiplayer_menu scene. It hosts a game, lists the
// matchmaker's rooms and joins one (or, with no room selected, the server at FlexiMultiPlayerUtil.joinIP/joinPort),
// and on a dedicated server starts the server and lists its room; the network manager then goes on to the game scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking.Match;

public class MultiplayerMenuCs : MonoBehaviour
{
	// the scene the network manager loads once the server runs, and a joining client after it
	public const string GAME_SCENE = "flexitest";

	// the next round plays the next map (-mrot, the create-room form's MAP ROTATION)
	public static bool is_rotate_map = true;
	// the map of a dedicated server's next round (rotate_map); -1: the map of its arguments
	static int next_map_index = -1;

	// the rows' parent (it answers the rows' unselect_all), the row prefab (EntryMultiplayServer), a status line
	public Transform contents_server_list;
	public GameObject entry_server_prefab;
	public Text status_text;

	// the room selected in the list; null joins by address
	public MyHostData cur_server_data;

	private List<GameObject> server_rows = new List<GameObject>();

	/// <summary>
	/// A dedicated server (hf_dedicated_server set it up) starts at once; a player's menu lists the rooms.
	/// </summary>
	void Start()
	{
		FmStatSharp.check_platform();
		FlexiNetworkManager.SP.browser_comp = this;
		if (FlexiNetworkManager.SP.matchMaker == null) {
			FlexiNetworkManager.SP.StartMatchMaker();
		}
		if (FmStatSharp.is_dedicated) {
			start_dedicated_server();
			return;
		}
		button_refresh();
	}

	/// <summary>
	/// Listens on FmStatSharp.server_port for up to FmStatSharp.server_player_max players, with no player of its own,
	/// and lists its room in the matchmaker as the master lists a spawned server. A later round plays the map
	/// rotate_map chose.
	/// </summary>
	private void start_dedicated_server()
	{
		if (next_map_index >= 0) {
			FlexiMultiPlayerUtil.selected_map_index = next_map_index;
			FlexiMineController.load_game_stage_from_map_index();
			FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.current_rule_game_mode);
		}
		FlexiNetworkManager manager = FlexiNetworkManager.SP;
		manager.init_connection_config();
		manager.networkPort = FmStatSharp.server_port;
		manager.maxConnections = FmStatSharp.server_player_max;
		manager.onlineScene = GAME_SCENE;
		show_status("Starting dedicated server " + FmStatSharp.server_name + " on port " + FmStatSharp.server_port);
		if (!manager.StartServer()) {
			show_status("Could not start the server on port " + FmStatSharp.server_port);
			return;
		}
		manager.matchMaker.CreateMatch(FlexiMultiPlayerUtil.get_server_comment() + FmStatSharp.server_name, (uint)FmStatSharp.server_player_max,
			true, string.Empty, string.Empty, string.Empty, 0, 0, on_dedicated_room_listed);
	}

	// the room goes when the server stops
	private static void on_dedicated_room_listed(bool success, string extendedInfo, MatchInfo matchInfo)
	{
		FlexiNetworkManager.SP.matchInfo = matchInfo;
	}

	/// <summary>
	/// With map rotation on, the dedicated server's next round plays the map after the current one in
	/// GameStage.CLLASIC_STAGES that fits its rule.
	/// </summary>
	public static void rotate_map()
	{
		if (!is_rotate_map) {
			return;
		}
		int count = GameStage.CLLASIC_STAGES.Length;
		for (int i = 1; i <= count; i++) {
			int index = (FlexiMultiPlayerUtil.selected_map_index + i) % count;
			if (FlexiGameMode.is_multiplay_mode_compatible_map(FlexiGameMode.current_rule_game_mode, GameStage.GetGameStage(GameStage.CLLASIC_STAGES[index]))) {
				next_map_index = index;
				return;
			}
		}
	}

	/// <summary>
	/// Hosts the selected map (FlexiMultiPlayerUtil.selected_map_index) as a room of the matchmaker; the room's name
	/// carries the server comment, so the list shows its map, mode and version.
	/// </summary>
	public void button_host()
	{
		// The stage of the chosen map sets its own mode; the rule chosen for the room stays.
		int rule = FlexiGameMode.current_rule_game_mode;
		FlexiMineController.load_game_stage_from_map_index();
		FlexiGameMode.SetMultiplayerGameMode(false, rule);

		FlexiNetworkManager manager = FlexiNetworkManager.SP;
		manager.init_connection_config();
		manager.networkPort = FlexiMultiPlayerUtil.hostPort != 0 ? FlexiMultiPlayerUtil.hostPort : FmStatSharp.server_port;
		manager.maxConnections = FmStatSharp.server_player_max;
		manager.onlineScene = GAME_SCENE;
		string title = FlexiMultiPlayerUtil.hostTitle;
		if (string.IsNullOrEmpty(title)) {
			title = FlexiDataManager.road_string("PlayerName", "Player");
		}
		show_status("Creating room " + title);
		manager.matchMaker.CreateMatch(FlexiMultiPlayerUtil.get_server_comment() + title, (uint)FmStatSharp.server_player_max,
			true, string.Empty, string.Empty, string.Empty, 0, 0, manager.OnMatchCreate);
	}

	// The answer comes to FlexiNetworkManager.OnMatchList, which calls match_lists_received.
	public void button_refresh()
	{
		show_status("Searching rooms...");
		FlexiNetworkManager.SP.matchMaker.ListMatches(0, 20, string.Empty, false, 0, 0, FlexiNetworkManager.SP.OnMatchList);
	}

	/// <summary>
	/// One row a room of the manager's list; the selection is cleared.
	/// </summary>
	public void match_lists_received()
	{
		foreach (GameObject row in server_rows) {
			Destroy(row);
		}
		server_rows.Clear();
		cur_server_data = null;

		List<MatchInfoSnapshot> matches = FlexiNetworkManager.SP.matches;
		if (matches == null || matches.Count == 0) {
			show_status("No room found.");
			return;
		}
		foreach (MatchInfoSnapshot match in matches) {
			GameObject row = (GameObject)Instantiate(entry_server_prefab);
			row.transform.SetParent(contents_server_list, false);
			row.GetComponent<EntryMultiplayServer>().set_info(new MyHostData(match));
			server_rows.Add(row);
		}
		show_status(matches.Count + " room(s) found.");
	}

	// sent by a row when it is selected
	public void set_cur_server_data(EntryMultiplayServer p_entry)
	{
		cur_server_data = p_entry.my_host_data;
	}

	/// <summary>
	/// Joins the selected room, in its game mode; with no room selected, connects to FlexiMultiPlayerUtil.joinIP
	/// (127.0.0.1 when empty) and joinPort (FmStatSharp.server_port when 0). The server names the game scene.
	/// </summary>
	public void button_join()
	{
		FlexiNetworkManager manager = FlexiNetworkManager.SP;
		manager.init_connection_config();
		manager.onlineScene = GAME_SCENE;
		FlexiMultiPlayerUtil.is_from_browser = true;
		if (cur_server_data == null) {
			FlexiGameMode.SetMultiplayerGameModeForClient(FlexiGameMode.current_rule_game_mode);
			manager.networkAddress = string.IsNullOrEmpty(FlexiMultiPlayerUtil.joinIP) ? "127.0.0.1" : FlexiMultiPlayerUtil.joinIP;
			manager.networkPort = FlexiMultiPlayerUtil.joinPort != 0 ? FlexiMultiPlayerUtil.joinPort : FmStatSharp.server_port;
			show_status("Connecting to " + manager.networkAddress + ":" + manager.networkPort);
			manager.StartClient();
			return;
		}
		if (cur_server_data.map_index >= 0) {
			FlexiMultiPlayerUtil.selected_map_index = cur_server_data.map_index;
		}
		FlexiGameMode.SetMultiplayerGameModeForClient(cur_server_data.game_mode);
		show_status("Joining " + cur_server_data.title);
		manager.matchMaker.JoinMatch(cur_server_data.realHostData.networkId, string.Empty, string.Empty, string.Empty, 0, 0, on_match_joined);
	}

	private void on_match_joined(bool success, string extendedInfo, MatchInfo matchInfo)
	{
		if (!success) {
			show_status(extendedInfo);
			manage_fail_connect(true);
			return;
		}
		FlexiNetworkManager.SP.OnMatchJoined(success, extendedInfo, matchInfo);
	}

	// sent by FlexiNetworkManager when the client could not connect: the menu is ready for another try
	public void manage_fail_connect(bool p_is_fail)
	{
		if (!p_is_fail) {
			return;
		}
		show_status("Could not connect to the server.");
		FlexiNetworkManager.SP.StopClient();
	}

	private void show_status(string p_text)
	{
		Debug.Log(p_text);
		status_text.text = p_text;
	}
}
