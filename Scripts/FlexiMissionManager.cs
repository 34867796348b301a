/*
 * Runs the sequence of in-game missions in an operation and keeps the clients' mission display in
 * step with the server. The server picks the operation in Start, installs mission zero, counts
 * kills and elapsed time into the current mission, and on completion advances
 * current_mission_index until the operation ends, then pays gems and ends the game. Each change
 * goes to clients with message ids 240 to 243, whose handlers are registered in Awake and rebuild
 * or update a local copy of the mission. current_ingame_mission, current_ope, the index and the
 * achieved count are the shared state.
 */
using UnityEngine;
using UnityEngine.Networking;

using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class FlexiMissionManager : NetworkBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken instance; other scripts reach the manager through
    /// it.
    /// </summary>
    public static FlexiMissionManager SP;

    public FlexiInGameMissionMes message_comp;
    public FlexiInGameMission current_ingame_mission;
    public Text text_missions_progress;

    /// <summary>
    /// Count of completed missions, shown before the slash in the progress text and sent to clients
    /// as current_mission_num; nothing here resets it, unlike current_mission_index.
    /// </summary>
    private ObscuredInt current_achieved_missions = 0;
    private FlexiOperation current_ope;

    /// <summary>
    /// Position of the active mission within current_ope; set_current_operation resets it to 0 and
    /// set_next_mission adds one per completed mission.
    /// </summary>
    private ObscuredInt current_mission_index = 0;
    /// <summary>
    /// Time.time of the last once-per-second refresh in manage_mission_time; starting at 0 means
    /// the first refresh comes once the game clock reaches one second.
    /// </summary>
    private float last_update_time = 0.0f;


    private void Awake()
    {
        SP = this;
        current_ope = null;

        
        // Both lookups go by scene object name, so the objects must exist when Awake runs, or
        // GetComponent is called on null and throws.
        GameObject def_obj = GameObject.Find("ingame_mission");
        message_comp = def_obj.GetComponent<FlexiInGameMissionMes>();
        text_missions_progress = GameObject.Find("top_bar/mission/Text").GetComponent<Text>();

        // Only clients listen; the ids match send_current_mission (240), send_current_destructions
        // (241), send_current_mission_time (242) and send_mission_achieved (243).
        if (FlexiNetworkManager.is_client())
        {
            FlexiNetworkManager.SP.client.RegisterHandler(240, client_current_mission);
            FlexiNetworkManager.SP.client.RegisterHandler(241, client_current_destructions);
            FlexiNetworkManager.SP.client.RegisterHandler(242, client_current_mission_time);
            FlexiNetworkManager.SP.client.RegisterHandler(243, client_mission_achieved);
        }
    }

    private IEnumerator Start()
    {
        if (FmStatSharp.is_edit_mode)
        {
            clear_current_ingame_mission();
            yield break;
        }


        // Clients do not choose missions; after a two-second wait they either clear the panel in
        // PvP or redraw it from whatever mission client_current_mission has installed by then.
        if (FlexiNetworkManager.is_client())
        {
            yield return new WaitForSeconds(2.0f);

            if (FlexiGameMode.is_pvp_mode())
            {
                clear_current_ingame_mission();
            }
            else
            {
                message_comp.refresh_progress(current_ingame_mission);
            }

            yield break;
        }


        // Server and local path: start empty, look up the operation, then install the mission at
        // index 0 unless the mode is PvP or no operation was found.
        clear_current_ingame_mission();


        set_current_operation();

        if (current_ope != null && !FlexiGameMode.is_pvp_mode())
        {
            set_current_ingame_mission(current_ope.get_mission(current_mission_index));

            FmStatSharp.current_game_stage.wave_mode = 2;
        }
    }


    /// <summary>
    /// Resolves the operation from the stage level when it carries an operation_cd, or from the
    /// stage itself when there is no level; with no stage, a level without operation_cd, or a null
    /// stage lookup it returns early and leaves the progress text unchanged.
    /// </summary>
    public void set_current_operation()
    {
        current_mission_index = 0;

        if (FmStatSharp.current_game_stage != null && FmStatSharp.current_game_stage.current_game_stage_level != null
            && FmStatSharp.current_game_stage.current_game_stage_level.operation_cd != null)
        {
            current_ope = FlexiOperation.get_operation_with_level(FmStatSharp.current_game_stage.current_game_stage_level.operation_cd,
                                                                    FmStatSharp.current_game_stage.current_game_stage_level.level);
        }
        else if (FmStatSharp.current_game_stage != null && FmStatSharp.current_game_stage.current_game_stage_level == null)
        {
            current_ope = FlexiOperation.get_operation(FmStatSharp.current_game_stage.operation_cd);
            if (current_ope == null)
            {
                return;
            }

        }
        else
        {
            return;
        }

        set_current_missions_progress();
    }

    public void check_ingame_mission()
    {
        if (current_ingame_mission == null)
        {
            return;
        }


        // A result of 1 counts as completion; any other value leaves the mission running.
        int result = current_ingame_mission.check_mission_stat();

        if (result == 1)
        {
            if (current_ingame_mission.type == 1)
            {
                FlexiObjectSpawn.SP.remove_satellite_objs();
            }

            // mission_achieved reads the finished mission for its banner before clearing it; the
            // achieved broadcast is queued before set_next_mission sends the next mission, so
            // clients still hold the finished mission when they build their own banner.
            mission_achieved();


            if (FlexiNetworkManager.is_server())
            {
                send_mission_achieved();
            }


            set_next_mission();
        }
    }

    /// <summary>
    /// Shows the completion banner, bumps the achieved count and progress text, clears the mission
    /// and kills all zombies.
    /// </summary>
    public void mission_achieved()
    {
        MineGameController.SP.show_general_message(current_ingame_mission.get_mission_type_text()
            + " MISSION COMPLETED", 3.5f, true);

        current_achieved_missions++;

        set_current_missions_progress();

        clear_current_ingame_mission();

        FlexiCharaController.force_death_all_zombies();



        // current_mission_index has not been advanced yet, so index + 1 asks about the mission
        // set_next_mission is about to move to; e.g. at index 0 it checks index 1, and the ready
        // time starts only if the operation goes on.
        if (!current_ope.is_operation_over(current_mission_index + 1))
        {
            FlexiObjectSpawn.SP.start_mission_ready_time();
        }
    }

    void send_mission_achieved()
    {
        Debug.Log("send_mission_achieved");

        // No fields are set on the message; clients build the banner from their own copy of the
        // mission.
        FlexiRemoteMsg.CurrentMissionAchievedMsg outgoingMsg = new FlexiRemoteMsg.CurrentMissionAchievedMsg();
        NetworkServer.SendToAll(243, outgoingMsg);
    }

    void client_mission_achieved(NetworkMessage netMsg)
    {
        Debug.Log("client_mission_achieved");

        // A server already showed the banner in mission_achieved, so it skips the duplicate.
        if (FlexiNetworkManager.is_server())
        {
            return;
        }


        // Without a mission there is no type text to show, so the message is dropped.
        if (current_ingame_mission == null)
        {
            return;
        }


        FlexiRemoteMsg.CurrentMissionAchievedMsg info_msg = netMsg.ReadMessage<FlexiRemoteMsg.CurrentMissionAchievedMsg>();

        MineGameController.SP.show_general_message(current_ingame_mission.get_mission_type_text()
            + " MISSION COMPLETED", 3.5f, true);
    }


    public void set_current_ingame_mission(string p_mission_name)
    {
        set_current_ingame_mission(FlexiInGameMission.get_ingame_mission(p_mission_name));
    }

    /// <summary>
    /// Updates the panel, rebroadcasts the whole mission when running as server, and for type 1
    /// missions has the spawner place the satellite; p_mission is read for its type, so it must not
    /// be null.
    /// </summary>
    public void set_current_ingame_mission(FlexiInGameMission p_mission)
    {
        current_ingame_mission = p_mission;

        message_comp.set_info(current_ingame_mission);

        if (FlexiNetworkManager.is_server())
        {
            Debug.Log("set_current_ingame_mission is_server");

            send_all_current_mission();
        }


        if (p_mission.type == 1)
        {
            FlexiObjectSpawn.SP.put_satellite_for_mission();
        }
    }

    /// <summary>
    /// Server side only: for type 3 missions, object_type 0 spawns a boss zombie and 1 an enemy
    /// drop ship, each passed game_level + 30 (e.g. level 5 gives 35), with a warning to players;
    /// other object types spawn nothing.
    /// </summary>
    public void manage_ingame_mission_obj_spawn()
    {
        if (FlexiNetworkManager.is_client())
        {
            return;
        }

        if (current_ingame_mission == null)
        {
            return;
        }


        if (current_ingame_mission.type == 3)
        {
            if (current_ingame_mission.object_type == 0)
            {
                FlexiObjectSpawn.SP.spawn_zombie(ZombieInfo.get_boss_zombie_index_by_level(FlexiObjectSpawn.game_level)
                    , FlexiObjectSpawn.game_level + 30);

                FlexiMineController.SP.disp_and_send_general_messasge("WARNING! BOSS ZOMBIE!", 4.5f);
            }
            else if (current_ingame_mission.object_type == 1)
            {
                FlexiObjectSpawn.spawn_enemy_drop_ship(FlexiObjectSpawn.game_level + 30);

                FlexiMineController.SP.disp_and_send_general_messasge("WARNING! ENEMY AIRSHIP IN THE AIR!", 4.5f);
            }
        }

    }

    /// <summary>
    /// The index is advanced first, so has_next_mission and is_operation_over are both asked about
    /// the new index; a next mission is installed when one exists, and when the operation is over
    /// the reward is paid and game over is raised locally and, on a server, sent to clients.
    /// </summary>
    void set_next_mission()
    {
        if (current_ope == null)
        {
            Debug.Log("current_ope is null");
            return;
        }



        current_mission_index++;


        if (current_ope.has_next_mission(current_mission_index))
        {
            set_current_ingame_mission(current_ope.get_mission(current_mission_index));
        }



        if (current_ope.is_operation_over(current_mission_index))
        {
            Debug.Log("[GameOver] set_next_mission");


            // Levels already cleared pay normal_reward_gems and first clears pay init_reward_gems;
            // a stage without a level pays nothing here.
            if (FmStatSharp.current_game_stage.current_game_stage_level != null)
            {
                if (FmStatSharp.current_game_stage.current_game_stage_level.is_already_cleared())
                {
                    FlexiGetItemsManager.SP.get_gems(FmStatSharp.current_game_stage.current_game_stage_level.normal_reward_gems, "MISSION SUCCESS");
                }
                else
                {
                    FlexiGetItemsManager.SP.get_gems(FmStatSharp.current_game_stage.current_game_stage_level.init_reward_gems, "MISSION SUCCESS");
                }
            }


            FlexiMineController.SP.rpc_game_over(FlexiScoreManager.team_destroy_points, 1);

            if (FlexiNetworkManager.is_server())
            {
                FlexiMineController.SP.send_game_over(FlexiScoreManager.team_destroy_points, 1);
            }
        }
    }


    public void send_all_current_mission()
    {
        // Connection slots can be null, so each is checked before sending.
        for (int i = 0; i < NetworkServer.connections.Count; i++)
        {
            if (NetworkServer.connections[i] != null)
            {
                send_current_mission(NetworkServer.connections[i]);
            }
        }
    }

    public void send_current_mission(NetworkConnection conn)
    {
        Debug.Log("send_current_mission");

        if (current_ingame_mission == null)
        {
            Debug.Log("send_current_mission null return");

            return;
        }

        // Every definition field plus the live counters are copied so a client can rebuild the
        // mission from scratch.
        FlexiRemoteMsg.InGameMissionMsg outgoingMsg = new FlexiRemoteMsg.InGameMissionMsg();

        outgoingMsg.mission_cd = current_ingame_mission.mission_cd;
        outgoingMsg.name = current_ingame_mission.name;
        outgoingMsg.type = current_ingame_mission.type;
        outgoingMsg.stats = current_ingame_mission.stats;
        outgoingMsg.mission_time = current_ingame_mission.mission_time;
        outgoingMsg.required_destructions = current_ingame_mission.required_destructions;
        outgoingMsg.reward = current_ingame_mission.reward;
        outgoingMsg.object_type = current_ingame_mission.object_type;
        outgoingMsg.object_index = current_ingame_mission.object_index;
        outgoingMsg.current_destructions = current_ingame_mission.current_destructions;
        outgoingMsg.current_passed_time = current_ingame_mission.current_passed_time;

        outgoingMsg.current_mission_num = current_achieved_missions;

        // Without an operation the message carries length 0 and ope_type -1, which the client
        // passes straight to FlexiOperation.get_mission_length_text.
        if (current_ope != null)
        {
            outgoingMsg.mission_length = current_ope.get_mission_length();
            outgoingMsg.ope_type = current_ope.type;
        }
        else
        {
            outgoingMsg.mission_length = 0;
            outgoingMsg.ope_type = -1;
        }


        conn.Send(240, outgoingMsg);
    }

    public void client_current_mission(NetworkMessage netMsg)
    {
        // A server keeps its own mission object, so only pure clients rebuild from the message.
        if (FlexiNetworkManager.is_server())
        {
            return;
        }


        Debug.Log("client_current_mission");


        FlexiRemoteMsg.InGameMissionMsg msg = netMsg.ReadMessage<FlexiRemoteMsg.InGameMissionMsg>();


        clear_current_ingame_mission();

        current_ingame_mission = new FlexiInGameMission(msg.mission_cd, msg.name, msg.type
            , msg.stats, msg.mission_time, msg.required_destructions
            , msg.reward, msg.object_type, msg.object_index);

        // The live counters are not constructor arguments, so they are copied in after
        // construction.
        current_ingame_mission.current_destructions = msg.current_destructions;
        current_ingame_mission.current_passed_time = msg.current_passed_time;

        set_current_missions_progress(msg.current_mission_num, msg.mission_length, msg.ope_type);

        // Reuses the common setter for the panel and the type 1 satellite; its server broadcast is
        // skipped because this path runs only where is_server is false.
        set_current_ingame_mission(current_ingame_mission);
    }

    public void clear_current_ingame_mission()
    {
        message_comp.clear_info();
        current_ingame_mission = null;
    }


    /// <summary>
    /// Formats achieved/total, e.g. 2 achieved shows "2/" followed by the operation's length text;
    /// current_ope must be set.
    /// </summary>
    public void set_current_missions_progress()
    {
        text_missions_progress.text = string.Format("{0}/{1}", current_achieved_missions, current_ope.get_mission_length_text());
    }

    /// <summary>
    /// Client form of the same text, built from the mission message's values instead of a local
    /// operation.
    /// </summary>
    public void set_current_missions_progress(int p_ma, int p_length, int p_ope_type)
    {
        Debug.Log("set_current_missions_progress 2");
        text_missions_progress.text = string.Format("{0}/{1}", p_ma, FlexiOperation.get_mission_length_text(p_ope_type, p_length));
    }




    /// <summary>
    /// Resolves the zombie type number to its ZombieInfo and delegates.
    /// </summary>
    public void enemy_killed(int p_destroy_point, int p_zombie_type)
    {
        enemy_killed(p_destroy_point, ZombieInfo.GetZombieInfo(p_zombie_type));
    }

    public void enemy_killed(int p_destroy_point, ZombieInfo p_zombie_info)
    {
        // Clients return at once; the mission's own enemy_killed returns true when the kill
        // counted toward it, and only then are the panel, clients and completion check updated.
        if (FlexiNetworkManager.is_client())
        {
            return;
        }


        if (current_ingame_mission == null)
        {
            return;
        }


        if (current_ingame_mission.enemy_killed(p_destroy_point, p_zombie_info))
        {
            message_comp.refresh_progress(current_ingame_mission);


            if (FlexiNetworkManager.is_server())
            {
                send_current_destructions();
            }


            check_ingame_mission();
        }
    }

    void send_current_destructions()
    {
        Debug.Log("send_killed_num");

        // Only the destruction counter is sent; clients keep the rest of the mission from the last
        // 240 message.
        FlexiRemoteMsg.CurrentDestructionsMsg outgoingMsg = new FlexiRemoteMsg.CurrentDestructionsMsg();

        outgoingMsg.current_destructions = current_ingame_mission.current_destructions;

        NetworkServer.SendToAll(241, outgoingMsg);
    }

    void client_current_destructions(NetworkMessage netMsg)
    {
        if (FlexiNetworkManager.is_server())
        {
            return;
        }


        FlexiRemoteMsg.CurrentDestructionsMsg info_msg = netMsg.ReadMessage<FlexiRemoteMsg.CurrentDestructionsMsg>();


        // Writes straight into the local mission, so one must have arrived through
        // client_current_mission first.
        current_ingame_mission.current_destructions = info_msg.current_destructions;
        message_comp.refresh_progress(current_ingame_mission);
    }

    
    
    /// <summary>
    /// Adds Time.deltaTime on every call but refreshes, broadcasts and checks completion at most
    /// once per second of Time.time; e.g. called every frame at 60 fps, time grows each frame while
    /// the check runs about once per 60 calls. On a client the local sum is overwritten by each 242
    /// message.
    /// </summary>
    public void manage_mission_time()
    {
        if (current_ingame_mission == null || MineGameController.is_game_over)
        {
            return;
        }

        current_ingame_mission.add_mission_time(Time.deltaTime);

        if (Time.time - last_update_time >= 1.0f)
        {
            message_comp.refresh_progress(current_ingame_mission);

            if (FlexiNetworkManager.is_server())
            {
                send_current_mission_time();
            }

            last_update_time = Time.time;

            check_ingame_mission();
        }
    }

    void send_current_mission_time()
    {
        FlexiRemoteMsg.CurrentMissionTimeMsg outgoingMsg = new FlexiRemoteMsg.CurrentMissionTimeMsg();

        outgoingMsg.current_passed_time = current_ingame_mission.current_passed_time;

        NetworkServer.SendToAll(242, outgoingMsg);
    }

    void client_current_mission_time(NetworkMessage netMsg)
    {
        if (FlexiNetworkManager.is_server())
        {
            return;
        }


        FlexiRemoteMsg.CurrentMissionTimeMsg info_msg = netMsg.ReadMessage<FlexiRemoteMsg.CurrentMissionTimeMsg>();


        // Same pattern as client_current_destructions, for elapsed mission time.
        current_ingame_mission.current_passed_time = info_msg.current_passed_time;
        message_comp.refresh_progress(current_ingame_mission);
    }

}
