/*
 * Extends the UNet network manager (through EventfulNetworkManager) with a static handle SP,
 * checks that say whether the session is offline, server or client, and tracking of this peer's
 * connection id. Server callbacks pass connects, disconnects and readiness on to
 * FlexiMineController and FlexiObjectSpawn. When a client becomes ready, the server sends it the
 * map info, the player list and the game stats. When a player object is added, its net id is
 * paired with the connection id. Client callbacks pass disconnects on to the game scene and
 * connection errors on to the menu, and shutdown_network stops everything and destroys the
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using Barebones.MasterServer;

public class FlexiNetworkManager : EventfulNetworkManager
{
	public static FlexiNetworkManager SP;
	public MultiplayerMenuCs browser_comp;
	/// <summary>
	/// -2 means "in a network game but the id has not arrived yet"; get_default_owner returns it as
	/// is, while -1 is kept for offline play.
	/// </summary>
	static public int self_conn_id = -2;
	static public bool is_self_conn_id_synced;
	/// <summary>
	/// Holds the id of a connection that arrived before FlexiMineController.SP existed, so
	/// server_local_player_connected can report it later; it is set to -1 once reported.
	/// </summary>
	private int server_local_player;
	public FlexiNetworkManager()
	{
	}
	// the manager in use; a duplicate destroys itself in Awake
	void OnEnable()
	{
		// singleton is the base manager's static instance, so only that instance is published as
		// SP.
		if(singleton == this)
		{
			SP = this;
		}
	}
	#region static management
	public static void shutdown_network()
	{
		Debug.Log("shutdown_network : " + Application.loadedLevelName);

		// The server check comes first because a host has both the server and the client active,
		// and is_client is true only when no server is running.
		if(is_server())
		{
			SP.StopHost();
			
			SP.StopServer();
			SP.StopClient();
			NetworkServer.Shutdown();
			SP.StopMatchMaker();
			Destroy(SP.gameObject);
			SP = null;
		}
		else if(is_client())
		{
			SP.client.Shutdown();

			SP.StopClient();
			SP.StopMatchMaker();
			Destroy(SP.gameObject);
			SP = null;
		}

		// Reached when neither side was active: the matchmaker is still stopped and the object
		// destroyed, so SP ends up null on every path.
		if(SP != null)
		{
			SP.StopMatchMaker();
			Destroy(SP.gameObject);
			SP = null;
		}
	}
	#endregion

	public void init_connection_config()
	{
		connectionConfig.IsAcksLong            = true;
		connectionConfig.MaxSentMessageQueueSize	= 512;
		connectionConfig.FragmentSize 		= 500;
	}

	#region network utility
	/// <summary>
	/// With no server and no client running, the game counts as single-player.
	/// </summary>
	public static bool is_local_game()
	{
		if(!NetworkServer.active && !NetworkClient.active)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool is_server()
	{
		if(NetworkServer.active)
		{
			return true;
			
		}
		else
		{
			return false;
		}
	}
	
	public static bool is_client()
	{
		// A host is excluded here, so a host is reported as a server, never as a client.
		if((!NetworkServer.active) && NetworkClient.active)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void disp_network_stats()
	{
		Debug.Log("is_local_game() : " + is_local_game());
		Debug.Log("is_server() : " + is_server());
		Debug.Log("is_client() : " + is_client());
	}

	public static void init_self_conn_id()
	{
		is_self_conn_id_synced = false;	// before setcoming connection id which whould not be used
		self_conn_id = -2;
	}

	/// <summary>
	/// After storing the id, the local player's mesh sends it to the server by command, but only
	/// when that mesh has a NetworkIdentity, so both sides use the same owner id.
	/// </summary>
	public static void set_self_conn_id(int p_conn_id)
	{
		is_self_conn_id_synced = true;
		self_conn_id = p_conn_id;

		// server とclinet では allocation id と connection id を合わせる

		if(vp_FPSPlayer.SP != null && vp_FPSPlayer.SP.self_mesh_comp != null
			&& vp_FPSPlayer.SP.self_mesh_comp.gameObject.GetComponent<NetworkIdentity>() != null)
		{
			vp_FPSPlayer.SP.self_mesh_comp.CmdOwner(p_conn_id);
		}
	}

	/// <summary>
	/// Example: offline gives -1, online after set_self_conn_id(3) gives 3, and online before
	/// syncing gives -2.
	/// </summary>
	public static int get_default_owner()
	{
		if(is_local_game())
		{
			return -1;
		}
		else
		{
			if(is_self_conn_id_synced)
			{
				return self_conn_id;
			}
			else
			{
				// network へ入ったが connection id は未初期化
				return -2;
			}
		}
	}

	public static void show_network_connection_ids()
	{
		foreach (NetworkConnection conn in NetworkServer.connections)
		{
			Debug.Log("NetworkConnections id => " + conn.connectionId);
		}
	}

	/// <summary>
	/// A net id missing from the server's or client's object table throws, which is caught and
	/// logged, so callers get null; offline also returns null.
	/// </summary>
	public static GameObject get_player_obj_in_multi(NetworkInstanceId p_id)
	{
		GameObject r_ret;
		if(is_server())
		{
			try 
			{
				// サーバー側では、playerの NetworkInstanceId を objectsから引く事で、
				// playerのゲームオブジェクトへたどれる。
				r_ret = NetworkServer.objects[p_id].gameObject;
			} 
			catch 
			{
				Debug.Log("get_player_obj_in_multi error");
				r_ret = null;
			}
		}
		else if(is_client())
		{
			try 
			{
				// playerのゲームオブジェクトが検出できたらここへ来る

				// シングル時はnwが無効で、ここを通らない
				// body_mon spawn 時は他プレイヤーからは error になる
				r_ret = ClientScene.objects[p_id].gameObject;
			} 
			catch 
			{
				Debug.Log("get_player_obj_in_multi error");
				r_ret = null;
			}
		}
		else
		{
			return null;
		}

		return r_ret;
	}
	#endregion

	public override void OnStartServer()
	{
		base.OnStartServer();
	}

	public override void OnStartHost()
	{
		base.OnStartHost();
	}

	/// <summary>
	/// Caches the menu component when the menu scene loads, so OnMatchList can notify it.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "flexitest")
		{

		}
		else if(Application.loadedLevelName == "multiplayer_menu")
		{
			GameObject l_go = GameObject.Find("MenuController");
			browser_comp = l_go.GetComponent<MultiplayerMenuCs>();
		}
	}
	#region server callback
	/// <summary>
	/// If the controller already exists, the connection is reported now; otherwise its id is kept
	/// for server_local_player_connected.
	/// </summary>
	public override void OnServerConnect(NetworkConnection conn)
	{
		base.OnServerConnect(conn);

	    Debug.Log("OnServerConnect");

		// ここでの処理の都合上、サーバー自身の connection_idは-1となっている。
		if(FlexiMineController.SP != null)
		{
			FlexiMineController.SP.OnPlayerConnected(conn.connectionId);
			server_local_player = -1;
		}
		else
		{
			server_local_player = conn.connectionId;
		}
	}

	/// <summary>
	/// Needs FlexiMineController.SP to exist, and reports the connection id kept by
	/// OnServerConnect.
	/// </summary>
	public void server_local_player_connected()
	{
		FlexiMineController.SP.OnPlayerConnected(server_local_player);
		server_local_player = -1;
	}

	public override void OnServerDisconnect(NetworkConnection conn)
	{
		// The controller is told before the base class handles the disconnect.
		FlexiMineController.SP.OnPlayerDisconnected(conn.connectionId);

		base.OnServerDisconnect(conn);
	}

	public override void OnServerReady(NetworkConnection conn)
	{
		// Errors from the base class are logged and swallowed, so the sync below still runs.
		try
		{
	    	Debug.Log("OnServerReady");
	    	base.OnServerReady(conn);
	    }
	    catch
	    {
	    	Debug.Log("OnServerReady error");
	    }

		if(is_server())
		{
			send_sync_info_to_client(conn);
		}
	}

	private void send_sync_info_to_client(NetworkConnection conn)
	{
		// Order: map info, ticket refresh, one player-list message for each entry in playerList,
		// then the game stats.
		FlexiObjectSpawn.SP.send_map_basic_info(conn);

		FlexiMineController.SP.refresh_rpc_chg_ticket();

		for(int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
		{
			FlexiMineController.SP.send_player_list(
				conn, FPSPlayerNodeFm.playerList[i]);
		}

		FlexiMineController.SP.send_sync_game_stats(conn);
	}

	public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId) 
	{
	    base.OnServerAddPlayer(conn, playerControllerId); 
	    Debug.Log("OnServerAddPlayer");
		// Each player spawns at the fixed point (10, 5, 10).
		var player = (GameObject)GameObject.Instantiate(playerPrefab, new Vector3(10f, 5f, 10f), Quaternion.identity);
		NetworkServer.AddPlayerForConnection(conn, player, playerControllerId); 
		var nID = player.GetComponent<NetworkIdentity>();
		

		// すべての viewid とプレーヤーは conn.connectionId によって対応をとる事にする。
		FlexiMineController.SP.send_sync_player_view_id(
			conn.connectionId, nID.netId);

		// The connection id to net id pairing is sent to clients and also recorded locally before
		// the other players are reset.
		FPSPlayerNodeFm.set_viewid_of_networkplayer(nID.netId, conn.connectionId);
		FlexiGameController.reset_other_players();
	}

	public override void OnServerError(NetworkConnection conn, int errorCode)
	{
		base.OnServerError(conn, errorCode);
		
	    Debug.Log("OnServerError");
	}

	#endregion

	#region client callback
	public override void OnClientConnect(NetworkConnection conn)
	{
		base.OnClientConnect(conn);
		Debug.Log("OnClientConnect");
	}

	public override void OnClientDisconnect(NetworkConnection conn)
	{
		base.OnClientDisconnect(conn);
	    Debug.Log("OnClientDisconnect");

		// Only the game scene reacts to losing the server.
		if(Application.loadedLevelName == "flexitest")
		{
			FlexiMineController.SP.OnDisconnectedFromServer();
		}
	}

	public override void OnClientError(NetworkConnection conn, int errorCode)
	{
		base.OnClientError(conn, errorCode);
	    Debug.Log("OnClientError");
	    
		// In the menu, a failed connection is reported to MenuController through SendMessage, and
		// nothing happens if that object is not found.
		if(Application.loadedLevelName == "multiplayer_menu")
		{
		    Debug.Log("OnClientError multiplauer menu");

			GameObject l_go = GameObject.Find("MenuController");

			if(l_go != null)
			{
				l_go.SendMessage("manage_fail_connect", true);
			}
		}
	}

	public override void OnClientNotReady(NetworkConnection conn)
	{
		base.OnClientNotReady(conn);
	    Debug.Log("OnClientNotReady ********************>>>>>");
	}
	#endregion

	void OnDestroy()
	{
		Debug.Log("OnDestroy FlexiNetworkManager : " + Application.loadedLevelName);
	}

	#region match maker
	public override void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
	{
		base.OnMatchCreate(success, extendedInfo, matchInfo);
	    Debug.Log("OnMatchCreate");
	}

	public override void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
	{
		base.OnMatchList(success, extendedInfo, matchList);

		Debug.Log("OnMatchList");

		// Unity's bool test is false when the menu component was never cached or has been
		// destroyed.
		if(browser_comp)
		{
			browser_comp.match_lists_received();
		}

		return;
	}
	#endregion match maker
}
