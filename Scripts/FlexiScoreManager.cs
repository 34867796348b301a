/*
 * Keeps match scoring: player kills, deaths, kill assists, bonus scores, zombie kills (destroy
 * points) and team totals, and updates the scoreboard, kill log and score popups. In network games
 * each event follows one path: a client sends a request to the server, and the server applies it
 * through an rpc_ or exec_ method and then sends the same message to all, so each receiving client
 * runs that method too. In local games the rpc_ method is called directly. Team totals are added
 * up only on the server and pushed to clients, which overwrite their copies. The static per-weapon
 * and per-zombie-type dictionaries are never created in this class, so they must be non-null
 * before the local player's first zombie kill.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using CodeStage.AntiCheat.ObscuredTypes;

public class FlexiScoreManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; rpc_killed_by also reaches add_team_score through it.
    /// </summary>
    public static FlexiScoreManager SP;
    public GameObject score_root_obj;
    public FlexiTextLogs kill_log_comp;

    // OnLoad
    public static Dictionary<int, int> weapon_kills_dic;
    /// <summary>
    /// Counts of the local player's zombie kills per zombie type; store_zombie_kills adds them to
    /// the saved totals.
    /// </summary>
    public static Dictionary<int, int> zombie_kills_dic;
    //----------

    public UnityEngine.UI.Text zombie_kills_label_comp;

    /// <summary>
    /// Only reset in Start here; the label is fed from the player's calculated score, not from this
    /// field.
    /// </summary>
    public static int zombie_kills; // これは本当はいらないのだが
    /// <summary>
    /// Grows with every team score added, including scores for team ids other than 1 and 2, which
    /// reach neither a_team_score nor b_team_score.
    /// </summary>
    public int all_team_score;
    public int a_team_score;
    public int b_team_score;

    /// <summary>
    /// Local player's PvP kills made after the ready countdown, split by game mode.
    /// </summary>
    public int tdm_kills;
    public int dm_kills;

    /// <summary>
    /// Filled by add_control_point_list; the two counts below are always rebuilt from it.
    /// </summary>
    private List<FlexiControlPoint> control_point_list;
    private int team_a_control_point_count;
    private int team_b_control_point_count;

    /// <summary>
    /// Static sum of every destroy point applied on this peer; nothing in this class resets it.
    /// </summary>
    public static int team_destroy_points = 0;

    /// <summary>
    /// The message handlers are registered here, before any Start runs, and the control point list
    /// is created here, so add_control_point_list works only after this Awake.
    /// </summary>
    void Awake()
    {
        SP = this;
        if (!FlexiNetworkManager.is_local_game())
        {
            NetworkServer.RegisterHandler(208, command_killed_by);
            NetworkServer.RegisterHandler(257, command_other_score);

            if (FlexiNetworkManager.is_client())
            {
                FlexiNetworkManager.SP.client.RegisterHandler(209, client_killed_by);
                FlexiNetworkManager.SP.client.RegisterHandler(210, client_destroy_point);
                FlexiNetworkManager.SP.client.RegisterHandler(250, client_team_score);
                FlexiNetworkManager.SP.client.RegisterHandler(256, client_kill_assist_points);
                FlexiNetworkManager.SP.client.RegisterHandler(258, client_other_score);
            }
        }

        init_control_point_list();
    }

    void Start()
    {
        // Zeroes the counter and label, then shows the starting team scores.
        zombie_kills = 0;	// 初めは0に
        refresh_zombie_kills(0);
        
        refresh_team_score();
    }

    ////

    public void toggle_score_board()
    {
        if (score_root_obj.activeSelf)
        {
            hide_score_board();
        }
        else
        {
            show_score_board();
        }
    }

    public void show_score_board()
    {
        score_root_obj.SetActive(true);
    }

    public void hide_score_board()
    {
        score_root_obj.SetActive(false);
    }

    /// <summary>
    /// Shows whatever number it is given; callers pass the local player's total score, not a zombie
    /// count.
    /// </summary>
    public void refresh_zombie_kills(int p_score)
    {
        zombie_kills_label_comp.text = p_score.ToString();
    }

    public void killed_by(KillMes p_mes)
    {
        killed_by(p_mes.killer, p_mes.weapon_id);
    }

    public void killed_by(int np)
    {
        killed_by(np, 0);
    }

    /// <summary>
    /// The victim is always the local player (get_default_owner) with a score of 10; network games
    /// route it through send_killed_by, local games apply it at once.
    /// </summary>
    public void killed_by(int np, int p_weapon_id)
    {
        if (!FlexiNetworkManager.is_local_game())
        {
            send_killed_by(FlexiNetworkManager.get_default_owner(), np, 10, p_weapon_id);
        }
        else
        {
            rpc_killed_by(FlexiNetworkManager.get_default_owner(), np, 10, p_weapon_id);
        }
    }

    public void titan_killed_by(KillMes p_mes)
    {
        titan_killed_by(p_mes.killer, p_mes.weapon_id);
    }

    /// <summary>
    /// Same as killed_by but reports a score of 3 for the popup and XP.
    /// </summary>
    public void titan_killed_by(int np, int p_weapon_id)
    {
        if (!FlexiNetworkManager.is_local_game())
        {
            send_killed_by(FlexiNetworkManager.get_default_owner(), np, 3, p_weapon_id);
        }
        else
        {
            rpc_killed_by(FlexiNetworkManager.get_default_owner(), np, 3, p_weapon_id);
        }
    }

    /// <summary>
    /// Applies one PvP kill on this peer. The killer gets a kill unless it was a suicide; only the
    /// server adds team score, always 10 per kill plus the area bonus, while p_score feeds only the
    /// local popup and XP.
    /// </summary>
    public void rpc_killed_by(int killed_p, int killer_p, int p_score, int p_weapon_id)
    {
        string killed_p_name = string.Empty;
        int killer_p_index = -1;

        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == killer_p)
            {
                // 自滅のスイサツはしない
                if (killed_p != killer_p)
                {
                    FPSPlayerNodeFm.playerList[i].kills += 1;

                    if (FlexiNetworkManager.is_server())
                    {
                        add_team_score(FPSPlayerNodeFm.playerList[i].team_id, get_pvp_kill_score(1));
                        if (FlexiGameMode.is_control_point_pvp_mode())
                        {
                            // Bonus for the killer's team from the points it holds, e.g. 2 points:
                            // RoundToInt(10 * 1.0) = 10 extra.
                            SP.add_team_score(FPSPlayerNodeFm.playerList[i].team_id, get_control_bonus_score(10, get_team_control_point_count(FPSPlayerNodeFm.playerList[i].team_id)));
                        }
                    }

                    if (score_root_obj.activeSelf)
                    {
                        score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                    }
                }

                // Set even on suicide, so -1 after the loop means the killer is not in playerList.
                killer_p_index = i;
                break;
            }
        }
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == killed_p)
            {
                // 死んだ人
                FPSPlayerNodeFm.playerList[i].deaths += 1;
                if (score_root_obj.activeSelf)
                {
                    score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                }

                // If the victim is not found, the name stays empty and the log shows a blank name.
                killed_p_name = FPSPlayerNodeFm.playerList[i].playerName;

                if (FlexiNetworkManager.is_server())
                {
                    // Assists are worked out from the victim's damage record, which this call
                    // clears afterwards.
                    send_kill_assist_points(FPSPlayerNodeFm.playerList[i], killer_p);
                }
                break;
            }
        }

        // A suicide or unknown killer gets a KIA line with only the victim's name; no popup, XP or
        // camera change follows.
        if (killed_p == killer_p || killer_p_index == -1)
        {
            // 自爆か何か
            kill_log_comp.add_log_with_duration(string.Format("[KIA] <color=lime>{0}</color>", killed_p_name), 5f);
        }
        else
        {
            // ログに殺した経緯を表示する
            kill_log_comp.add_log_with_duration(string.Format(
                "<color=lime>{0}</color> [{1}] <color=red>{2}</color>",
                FPSPlayerNodeFm.playerList[killer_p_index].playerName,
                ShopItem.get_weapon_name(p_weapon_id),
                killed_p_name
                ), 5f);
            // The local player made the kill: popup, label refresh with the new total, PvP XP and,
            // in control point mode, an area bonus based on the own team's held points.
            if (killer_p == FlexiNetworkManager.get_default_owner())
            {
                flexi_game_ui_cs.SP.show_score_message(string.Format(
                "KILLED <color=red>{0}</color>", killed_p_name), p_score);

                // 自分が倒したら
                refresh_zombie_kills(FPSPlayerNodeFm.get_local_score());
				FlexiLevelManager.SP.add_pvp_xp(p_score);
                if (FlexiGameMode.is_control_point_pvp_mode())
                {
                    GiveControlBonusScore(p_score, get_my_team_control_point_count());
                }
                //mission records
                if (FlexiGameController.ready_time <= 0f)
                {
                    if (FlexiGameMode.current_rule_game_mode == FlexiGameMode.GAME_MODE_DEATHMATCH)
                    {
                        dm_kills++;
                    }
                    else
                    if (FlexiGameMode.current_rule_game_mode == FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH)
                    {
                        tdm_kills++;
                    }
                }
            }
            else if (killed_p == FlexiNetworkManager.get_default_owner())
            {
                flexi_game_ui_cs.SP.show_killed_message(FPSPlayerNodeFm.playerList[killer_p_index].playerName);
                var killer_player = FlexiNetworkManager.get_player_obj_in_multi(FPSPlayerNodeFm.playerList[killer_p_index].player_view_id);
                killer_player.SendMessage("highlight_on");
                FlexiTpsCamera.SP.start_focus(killer_player.transform);
            }
        }
    }

    /// <summary>
    /// A client only sends message 208 to the server; the server applies the kill itself and then
    /// sends 209 to all. A peer that is neither does nothing.
    /// </summary>
    public void send_killed_by(int killed_p, int killer_p, int p_score, int p_weapon_id)
    {
        FlexiRemoteMsg.KilledByMsg mes = new FlexiRemoteMsg.KilledByMsg();
        mes.killed_p = killed_p;
        mes.killer_p = killer_p;
        mes.score = p_score;
        mes.weapon_id = p_weapon_id;
        if (FlexiNetworkManager.is_client())
        {
            FlexiNetworkManager.SP.client.Send(208, mes);
        }
        else if (FlexiNetworkManager.is_server())
        {
            rpc_killed_by(mes.killed_p, mes.killer_p, mes.score, mes.weapon_id);
            NetworkServer.SendToAll(209, mes);
        }
    }

    /// <summary>
    /// Server side of 208: applies the kill on the server, then passes a copy to all clients as
    /// 209.
    /// </summary>
    public void command_killed_by(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.KilledByMsg>(); 		// KIA
        FlexiRemoteMsg.KilledByMsg data = new FlexiRemoteMsg.KilledByMsg();
        data.killed_p = mes.killed_p;
        data.killer_p = mes.killer_p;
        data.score = mes.score;
        data.weapon_id = mes.weapon_id;

        rpc_killed_by(mes.killed_p, mes.killer_p, mes.score, mes.weapon_id);
        NetworkServer.SendToAll(209, data);
    }

    /// <summary>
    /// Client side of 209: applies the kill the server confirmed.
    /// </summary>
    public void client_killed_by(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.KilledByMsg>();

        rpc_killed_by(mes.killed_p, mes.killer_p, mes.score, mes.weapon_id);
    }
    //----

    private void send_kill_assist_points(FPSPlayerNodeFm p_killed_node, int p_killer_np)
    {
        if (p_killed_node == null) { return; }

        foreach (int np in p_killed_node.damagers_dic.Keys)
        {
            if (np == -2
             || np == p_killed_node.networkPlayer      // 自殺回避
             || np == p_killer_np)                     // キラーを除く
            {
                continue;
            }
            FPSPlayerNodeFm killer_node = FPSPlayerNodeFm.get_player_by_np(np);
            if (killer_node == null)
            {
                continue;
            }
            if (p_killed_node.team_id == killer_node.team_id)
            {
                // 味方の場合はポイントなし
                continue;
            }

            // 送信
            FlexiRemoteMsg.KillAssistMsg mes = new FlexiRemoteMsg.KillAssistMsg();
            mes.networkPlayer = np;
            mes.assist_score = Mathf.CeilToInt(p_killed_node.damagers_dic[np] * 0.1f);
            exec_kill_assist_points(np, mes.assist_score);
            NetworkServer.SendToAll(256, mes);
        }
        // Cleared even when no assist was given, so the next death starts from an empty record.
        p_killed_node.clear_damager();
    }

    private void client_kill_assist_points(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.KillAssistMsg>();
        exec_kill_assist_points(mes.networkPlayer, mes.assist_score);
    }

    /// <summary>
    /// No break, so every list entry with this id gets the score; the popup shows only for the
    /// local player.
    /// </summary>
    private void exec_kill_assist_points(int p_np, int p_assist_score)
    {
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == p_np)
            {
                FPSPlayerNodeFm.playerList[i].kill_assist_score += p_assist_score;
                if (p_np == FlexiNetworkManager.get_default_owner())
                {
                    flexi_game_ui_cs.SP.show_score_message("KILL ASSIST", p_assist_score);
                }
                if (score_root_obj.activeSelf)
                {
                    score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Client to server as 257; command_other_score relays it through send_other_score_to_client.
    /// </summary>
    public void send_ohter_score_to_server(int p_np, int p_score)
    {
        FlexiRemoteMsg.OtherScoreMsg mes = new FlexiRemoteMsg.OtherScoreMsg();
        mes.networkPlayer = p_np;
        mes.other_score = p_score;
        FlexiNetworkManager.SP.client.Send(257, mes);
    }

    private void command_other_score(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.OtherScoreMsg>();
        send_other_score_to_client(mes.networkPlayer, mes.other_score);
    }

    /// <summary>
    /// Applies on the server first, then sends 258 so clients add the same score.
    /// </summary>
    public void send_other_score_to_client(int p_np, int p_score)
    {
        FlexiRemoteMsg.OtherScoreMsg mes = new FlexiRemoteMsg.OtherScoreMsg();
        mes.networkPlayer = p_np;
        mes.other_score = p_score;
        exec_other_score(p_np, p_score);
        NetworkServer.SendToAll(258, mes);
    }

    private void client_other_score(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.OtherScoreMsg>();
        exec_other_score(mes.networkPlayer, mes.other_score);
    }

    /// <summary>
    /// other_score is one of the terms of calc_score.
    /// </summary>
    private void exec_other_score(int p_np, int p_score)
    {
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == p_np)
            {
                FPSPlayerNodeFm.playerList[i].other_score += p_score;
                if (score_root_obj.activeSelf)
                {
                    score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                }
                break;
            }
        }
    }
    //----------------
    public void init_control_point_list()
    {
        control_point_list = new List<FlexiControlPoint>();
    }

    public void add_control_point_list(FlexiControlPoint p_comp)
    {
        control_point_list.Add(p_comp);

        refresh_control_point_count();
    }

    /// <summary>
    /// Only team ids 1 and 2 are counted; points held by any other id add to neither count.
    /// </summary>
    private void refrect_control_count(FlexiControlPoint p_comp)
    {
        if (p_comp.control_team_id == 1)
        {
            team_a_control_point_count++;
        }
        else if (p_comp.control_team_id == 2)
        {
            team_b_control_point_count++;
        }
    }

    /// <summary>
    /// Counts from scratch each time so they never drift, then shows them in the team score UI.
    /// </summary>
    public void refresh_control_point_count()
    {
        team_a_control_point_count = 0;
        team_b_control_point_count = 0;
        for (int i = 0; i < control_point_list.Count; i++)
        {
            refrect_control_count(control_point_list[i]);
        }
        ui_team_scores.SP.set_ab_team_cp_count(team_a_control_point_count, team_b_control_point_count);
        Debug.Log("refresh_control_point_count A : " + team_a_control_point_count.ToString() + " B : " + team_b_control_point_count.ToString());
    }

    public void reset_all_control_points()
    {
        for (int i = 0; i < control_point_list.Count; i++)
        {
            control_point_list[i].reset_control_point();
        }
    }

    public int get_my_team_control_point_count()
    {
        int my_team = FPSPlayerNodeFm.get_my_team_id();
        return get_team_control_point_count(my_team);
    }

    /// <summary>
    /// Any team id other than 1 or 2 gets 0, which also means no area bonus.
    /// </summary>
    public int get_team_control_point_count(int p_team_id)
    {
        if (p_team_id == 1)
        {
            return team_a_control_point_count;
        }
        else if (p_team_id == 2)
        {
            return team_b_control_point_count;
        }
        return 0;
    }

    /// <summary>
    /// Local feedback for a bonus score. The loop refreshes the scoreboard only if the local player
    /// is in playerList; the popup, label and PvP XP follow in every case.
    /// </summary>
    public void show_area_control_score(string p_mes, int p_score)
    {
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == FlexiNetworkManager.get_default_owner())
            {
                if (score_root_obj.activeSelf)
                {
                    score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                }
                break;
            }
        }
        flexi_game_ui_cs.SP.show_score_message(p_mes, p_score);
        refresh_zombie_kills(FPSPlayerNodeFm.get_local_score());
        FlexiLevelManager.SP.add_pvp_xp(p_score);
    }

    /// <summary>
    /// Nothing happens with no held points. With base 10 and 3 points the bonus is RoundToInt(10 *
    /// 1.5) = 15. It is shown at once, then stored in the local player's other_score on every peer:
    /// the server applies and sends it, a client sends it to the server.
    /// </summary>
    public void GiveControlBonusScore(int p_base_score, int p_control_count)
    {
        if (p_control_count <= 0) { return; }
        int _score = get_control_bonus_score(p_base_score, p_control_count);
        show_area_control_score("AREA BONUS", _score);

        if (FlexiNetworkManager.is_server())
        {
            send_other_score_to_client(FlexiNetworkManager.get_default_owner(), _score);
        }
        else if (FlexiNetworkManager.is_client())
        {
            send_ohter_score_to_server(FlexiNetworkManager.get_default_owner(), _score);
        }

    }

    /// <summary>
    /// Half the base per held point: 0 points give 0, and base 3 with 1 point gives 1.5, which
    /// rounds to 2.
    /// </summary>
    public static int get_control_bonus_score(int p_base_score, int p_control_count)
    {
        return Mathf.RoundToInt(p_base_score * (0.5f * p_control_count));
    }

    /// <summary>
    /// Only a local game or the server acts; on a pure client the call does nothing. The server
    /// applies the kill before sending 210 to all.
    /// </summary>
    public void increment_destroy_point(int np, int dp, int p_weapon_id, int p_z_type, int p_level)
    {
        if (FlexiNetworkManager.is_local_game())
        {
            rpc_destroy_point(np, dp, p_weapon_id, p_z_type, p_level);
        }
        else if (FlexiNetworkManager.is_server())
        {
            FlexiRemoteMsg.DestroyPointMsg mes = new FlexiRemoteMsg.DestroyPointMsg();
            mes.networkPlayer = np;
            mes.destoy_point = dp;
            mes.weapon_id = p_weapon_id;
            mes.zombie_type = p_z_type;
            mes.level = p_level;
            rpc_destroy_point(np, dp, p_weapon_id, p_z_type, p_level);
            NetworkServer.SendToAll(210, mes);
        }
    }

    public void client_destroy_point(NetworkMessage netMsg)
    {
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.DestroyPointMsg>();
        rpc_destroy_point(mes.networkPlayer, mes.destoy_point, mes.weapon_id, mes.zombie_type, mes.level);
    }

    /// <summary>
    /// Applies a zombie kill worth dp points to player np on this peer. kills_max keeps the highest
    /// zombie_kills value seen, and only the server adds 7 team score per point.
    /// </summary>
    public void rpc_destroy_point(int np, int dp, int p_weapon_id, int p_z_type, int p_level)
    {
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == np)
            {
                FPSPlayerNodeFm.playerList[i].zombie_kills += dp;

                FPSPlayerNodeFm.playerList[i].kills_sum += dp;
                FPSPlayerNodeFm.playerList[i].kills_max = Mathf.Max(FPSPlayerNodeFm.playerList[i].kills_max, FPSPlayerNodeFm.playerList[i].zombie_kills);

                team_destroy_points += dp;
                if (FlexiNetworkManager.is_server())
                {
                    add_team_score(FPSPlayerNodeFm.playerList[i].team_id, get_zombie_kill_score(dp));
                }

                ZombieInfo type_info = ZombieInfo.GetZombieInfo(p_z_type);

                // Per-weapon and per-type counts, the label and PvE XP go only to the local
                // killer's peer.
                if (np == FlexiNetworkManager.get_default_owner())
                {
                    increment_weapon_kills(p_weapon_id);
                    increment_zombie_kills(p_z_type);
                    refresh_zombie_kills(FPSPlayerNodeFm.playerList[i].calc_score());
                    FlexiLevelManager.SP.add_pve_xp(p_level);
                }

                kill_log_comp.add_log_with_duration(string.Format(
                "<color=lime>{0}</color> [{1}] <color=red>{2}</color>",
                FPSPlayerNodeFm.playerList[i].playerName,
                ShopItem.get_weapon_name(p_weapon_id),
                type_info.show_name
                ), 5f);

                if (score_root_obj.activeSelf)
                {
                    score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
                }

                FlexiMissionManager.SP.enemy_killed(1, type_info);

                // Stops at the first matching player, so the steps below run only when np is not
                // in the list.
                return;
            }
        }

        // Id -2 has no player entry; the mission manager gets a count of 0 with the raw zombie
        // type.
        if (np == -2)
        {
            FlexiMissionManager.SP.enemy_killed(0, p_z_type);
        }

        // A client that doesn't know np asks for the player list; this kill is not applied to any
        // player.
        if (FlexiNetworkManager.is_client())
        {
            FlexiMineController.SP.send_request_player_list(np);
        }
    }

    void increment_weapon_kills(int p_weapon_id)
    {
        // A weapon's first kill adds its key with 1; later kills add one.
        if (!weapon_kills_dic.ContainsKey(p_weapon_id))
        {
            weapon_kills_dic[p_weapon_id] = 1;
        }
        else
        {
            weapon_kills_dic[p_weapon_id] += 1;
        }
    }

    void increment_zombie_kills(int p_z_type)
    {
        if (!zombie_kills_dic.ContainsKey(p_z_type))
        {
            zombie_kills_dic[p_z_type] = 1;
        }
        else
        {
            zombie_kills_dic[p_z_type] += 1;
        }
    }

    /// <summary>
    /// Adds each session count to the saved value under "weapon_kills_" plus the id and saves after
    /// each key. The dictionary is not cleared, so a second call would add the same counts again.
    /// </summary>
    public void store_weapon_kills()
    {
        foreach (int k in weapon_kills_dic.Keys)
        {
            string k_key = "weapon_kills_" + k.ToString();
            int k_kills = weapon_kills_dic[k];
            int d_kills = FlexiDataManager.road_int(k_key, 0);
            FlexiDataManager.write_data(k_key, d_kills + k_kills);

            FlexiDataManager.exec_save_data();
        }
    }

    /// <summary>
    /// Same as store_weapon_kills, with "zkills_" keys per zombie type.
    /// </summary>
    public void store_zombie_kills()
    {
        foreach (int k in zombie_kills_dic.Keys)
        {
            string k_key = "zkills_" + k.ToString();
            int k_kills = zombie_kills_dic[k];
            int d_kills = FlexiDataManager.road_int(k_key, 0);
            FlexiDataManager.write_data(k_key, d_kills + k_kills);

            FlexiDataManager.exec_save_data();
        }
    }

    /// <summary>
    /// In PvP modes, scores during the ready countdown are dropped. When a score limit applies,
    /// every add at or past the limit (e.g. limit 100, team A at 95 plus 10) logs a game over, and
    /// only the server shows the game over title.
    /// </summary>
    public void add_team_score(int p_team_id, int p_score)
    {
        if (FlexiGameMode.is_pvp_mode())
        {
            if (FlexiGameController.ready_time > 0f)
            {
                return; //not enter game yet
            }
        }
        all_team_score += p_score;
        if (p_team_id == 1)
        {
            a_team_score += p_score;
        }
        else if (p_team_id == 2)
        {
            b_team_score += p_score;
        }
        update_team_score(all_team_score, a_team_score, b_team_score);

        if (FlexiGameMode.is_team_score_limit())
        {
            if (a_team_score >= FlexiGameMode.GetTeamScoreLimit()
             || b_team_score >= FlexiGameMode.GetTeamScoreLimit())
            {
                Debug.Log("[GameOver] Reached Score Limit");
                if (FlexiNetworkManager.is_server())
                {
                    FlexiMineController.SP.show_pvp_game_over_title();
                }
            }
        }
    }

    /// <summary>
    /// Overwrites all three totals, updates the UI, and on the server passes them to all clients as
    /// 250.
    /// </summary>
    void update_team_score(int p_all_score, int P_a_score, int p_b_score)
    {
        all_team_score = p_all_score;
        a_team_score = P_a_score;
        b_team_score = p_b_score;
        refresh_team_score();

        if (FlexiNetworkManager.is_server())
        {
            send_team_score();
        }
    }

    public void send_team_score()
    {
        FlexiRemoteMsg.TeamScoreMsg mes = new FlexiRemoteMsg.TeamScoreMsg();
        mes.all_team_score = all_team_score;
        mes.a_team_score = a_team_score;
        mes.b_team_score = b_team_score;
        NetworkServer.SendToAll(250, mes);
    }

    /// <summary>
    /// The server already holds these values, so it ignores its own broadcast.
    /// </summary>
    void client_team_score(NetworkMessage netMsg)
    {
        if (FlexiNetworkManager.is_server())
        {
            return;
        }
        var mes = netMsg.ReadMessage<FlexiRemoteMsg.TeamScoreMsg>();
        update_team_score(mes.all_team_score, mes.a_team_score, mes.b_team_score);
    }

    /// <summary>
    /// Team-based PvP modes also update the A/B team score UI; both branches refresh an open
    /// scoreboard.
    /// </summary>
    void refresh_team_score()
    {
        if (FlexiGameMode.is_team_base_pvp_mode())
        {
            ui_team_scores.SP.set_ab_team_score(a_team_score, b_team_score);
            if (score_root_obj.activeSelf)
            {
                score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (score_root_obj.activeSelf)
            {
                score_root_obj.SendMessage("refresh_score_lines", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public bool is_draw()
    {
        if (a_team_score == b_team_score)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns -1 for a draw, else 1 or 2 for the team with the higher score.
    /// </summary>
    public int get_team_won()
    {
        if (is_draw()) { return -1; }

        if (a_team_score > b_team_score)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Kill score plus assists plus other score, never below 0; e.g. 2 kills, 3 zombie kills, 5
    /// assist and 15 other give 20 + 21 + 5 + 15 = 61.
    /// </summary>
    public static int calc_score(FPSPlayerNodeFm ent)
    {
        return Mathf.Max(get_kill_score(ent) + ent.kill_assist_score + ent.other_score, 0);
    }

    /// <summary>
    /// PvP kills count 10 each, zombie kills 7 each.
    /// </summary>
    public static int get_kill_score(FPSPlayerNodeFm p_ent)
    {
        return get_pvp_kill_score((int)p_ent.kills) + get_zombie_kill_score((int)p_ent.zombie_kills);
    }

    public static int get_pvp_kill_score(int p_kills)
    {
        return p_kills * 10;
    }

    public static int get_zombie_kill_score(int p_kills)
    {
        return p_kills * 7;
    }
}
