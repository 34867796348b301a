/*
 * Holds each player's match state: name, levels, team, kill, death and score counters, and a tally
 * of damage taken. All players are kept in one static list, and every lookup or counter searches
 * that list by network player number or instance id. init_player_list must run before any static
 * member, since they all read playerList. set_viewid_of_networkplayer is the method that creates
 * entries when a player's view id is first reported; set_level_info only updates entries that
 * already exist.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class FPSPlayerNodeFm
{
	/// <summary>
	/// Shared by every static method; it stays null until init_player_list creates it.
	/// </summary>
	public static List<FPSPlayerNodeFm> playerList;
	public string playerName;

	public int pve_level;
	public int pvp_level;

	public int networkPlayer;
	public NetworkInstanceId player_view_id;

	public float health = 1.0f;

		
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt kills = 0;	
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt zombie_kills = 0;	
	public int kills_max;
	public int kills_sum;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt deaths = 0;	
	public GameObject player_obj;

	public int score;
	public int kill_assist_score;
	public int other_score;

	public float last_dead_time;

	public bool is_ready;

	public Vector3 init_spawn_pos = Vector3.zero;
	
	public int sk0;
	public int sk1;
	public int sk2;
	public int sk3;
	public int sk4;
	public int sk5;
	
	public int vote_map;
	
	public int color_id;
	
	public int health_obj_index;
	
	/// <summary>
	/// -1 means no team yet. get_player_team_id also returns -1 for a player who is not in the
	/// list.
	/// </summary>
	public int team_id = -1; 
	
	public float connected_round_time;
	
	public bool init_pos_detected;
	
	public bool init_load_done;
	
	/// <summary>
	/// Only created when the constructor runs on the server, so the damage tally exists only there.
	/// </summary>
	public Dictionary<int, int> damagers_dic;
	
	public FPSPlayerNodeFm()
	{
		if(FlexiNetworkManager.is_server()) {
			damagers_dic = new Dictionary<int, int>();
		}
	}
	
	public static void init_player_list()
	{
		playerList = new List<FPSPlayerNodeFm>();
	}
	
	/// <summary>
	/// Resets the counters and restores full health for every listed player, but leaves team,
	/// levels and sentry count as they are.
	/// </summary>
	public static void reset_all_score()
	{
		for(int i=0; i<playerList.Count; i++)
		{
			playerList[i].kills = 0;
			playerList[i].zombie_kills = 0;
			playerList[i].kills_max =  0;
			playerList[i].kills_sum =  0;
			playerList[i].deaths =  0;
			playerList[i].score = 0;
			playerList[i].kill_assist_score = 0;
			playerList[i].other_score = 0;
			playerList[i].health = 1.0f;
		}
	}
	
	public bool is_map_synced;
	/// <summary>
	/// Counts this player's sentry placements. can_put_sentry allows a placement only while it is
	/// 0, which limits each player to one.
	/// </summary>
	public int put_count_setry;
	
	public void increment_sentry_count()
	{
		put_count_setry++;
	}
	
	public static int count_map_synced_players()
	{
		int c = 0;
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].is_map_synced) {
				c++;
			}
		}
		return c;
	}
	
	public bool can_put_sentry()
	{
		if(put_count_setry == 0) {
			return true;
		}
		return false;
	}

	public static int get_my_team_id() {
		return get_player_team_id(FlexiNetworkManager.get_default_owner());
	}
	
	public static int get_player_team_id(int p_np) {
		FPSPlayerNodeFm player_node = get_player_by_np(p_np);
		if(player_node != null) {
			return player_node.team_id;
		}
		return -1;
	}
	
	/// <summary>
	/// An unknown player gets team -1, so they count as an enemy whenever the local player has a
	/// team. If both are unknown, they do not count as enemies.
	/// </summary>
	public static bool is_enemy_team(int p_np) {
		int my_team_id = get_my_team_id();
		int p_team_id = get_player_team_id(p_np);
		if(my_team_id != p_team_id) {
			return true;
		}
		return false;
	}
	
	public static FPSPlayerNodeFm get_player_by_np(int nplayer)
	{
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].networkPlayer == nplayer)
				return playerList[i];
		}
		return null;
	}

	public static FPSPlayerNodeFm get_player_by_nid(NetworkInstanceId p_nid)
	{
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].player_view_id == p_nid)
				return playerList[i];
		}
		return null;
	}
	
	/// <summary>
	/// If the player has no sentry yet, this records one and returns true; if they already have
	/// one, it returns false. A player not in the list is allowed, and nothing is counted for them.
	/// </summary>
	public static bool check_sentry_count(int nplayer)
	{
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].networkPlayer == nplayer) {
				if(playerList[i].can_put_sentry()){
					playerList[i].increment_sentry_count();
					return true;
				} else {
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Updates the first entry with a matching nplayer. Otherwise it adds a new entry, except on a
	/// dedicated server for the default owner, who gets no entry there.
	/// </summary>
	public static void set_viewid_of_networkplayer(NetworkInstanceId p_view_id, int nplayer)
	{
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].networkPlayer == nplayer){
				playerList[i].player_view_id = p_view_id;
				return;
			}
		}
		if(FmStatSharp.is_dedicated && 
			nplayer == FlexiNetworkManager.get_default_owner()) {
			return;
		}
		FPSPlayerNodeFm item = new FPSPlayerNodeFm();
		item.networkPlayer = nplayer;
		item.player_view_id = p_view_id;
		playerList.Add(item);
	}
	
	/// <summary>
	/// Players not in the list are ignored.
	/// </summary>
	public static void set_level_info(int nplayer, int p_pve_level, int p_pvp_level)
	{
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].networkPlayer == nplayer){
				playerList[i].pve_level = p_pve_level;
				playerList[i].pvp_level = p_pvp_level;
				return;
			}
		}
	}
	
	public static void add_player(FPSPlayerNodeFm p_player)
	{
		playerList.Add(p_player);
	}
	
	public static int get_team_player_count(int p_team_id) {
		int c = 0;
		for(int i=0; i<playerList.Count; i++)
		{
			if(playerList[i].team_id == p_team_id){
				c++;
			}
		}
		return c;
	}

	//ret = team_id
	public int allocate_player_team_id() {
		if(FlexiGameMode.is_team_base_pvp_mode()) 
		{
			int t1_count = get_team_player_count(1);
			int t2_count = get_team_player_count(2);
			if(t1_count <= t2_count) {
				team_id = 1;
			} else {
				team_id = 2;
			}
		} else {
			team_id = 1;
		}
		if(networkPlayer == FlexiNetworkManager.get_default_owner()) {
			vp_FPSPlayer.SP.set_team_id(team_id);
		}
		return team_id;
	}

	public static FPSPlayerNodeFm get_local_entry() {
		return get_player_by_np(FlexiNetworkManager.get_default_owner());
	}
	
	/// <summary>
	/// Adds up damage per attacker: hits of 30 and then 20 from the same attacker leave 50.
	/// </summary>
	public void set_damager(int p_np, int p_damage) {
		if(!damagers_dic.ContainsKey(p_np)) 
		{
			damagers_dic[p_np] = p_damage;
		} else {
			damagers_dic[p_np] = damagers_dic[p_np] + p_damage;
		}
	}
	
	public void clear_damager(){
		damagers_dic.Clear();
	}
	
	
	/// <summary>
	/// Also stores the result in score, so later reads of the field see the new value.
	/// </summary>
	public int calc_score() {
		score = FlexiScoreManager.calc_score(this);
		return (int)this.score;
	}
	
	public static int get_local_score() {
		FPSPlayerNodeFm local_entry = get_local_entry();
		int ls = local_entry.calc_score();
		return ls;
	}
	
}
