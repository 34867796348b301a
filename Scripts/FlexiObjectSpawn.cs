/*
 * Spawns and networks the game's runtime objects (rockets, zombies, titans, sentry guns,
 * satellites, drop ships, effects and bullet lines), loads block plans into standalone chunks, and
 * builds the voxel world's chunk meshes around the player. Most actions share one pattern: a
 * public entry point runs the work directly in a local game or on the server, and otherwise sends
 * a numbered message that a server handler executes and relays to the other connections. Awake
 * registers those handlers, and Start picks the chunk prefab that update_chunks later
 * instantiates. On a client, set_map_basic_info must size the world and set is_basic_info_done
 * before update_chunks will request or build any chunk. Static fields such as upChk, _player_fld,
 * game_level and the singleton SP carry state between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

public class FlexiObjectSpawn : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; the static methods update_chunks and manage_enemy_spawn reach
    /// instance data through it, so this component must have woken before they run.
    /// </summary>
    public static FlexiObjectSpawn SP;
    /// <summary>
    /// Last compressed chunk payload built by request_chunk; each request overwrites it before it
    /// is attached to the reply.
    /// </summary>
    public static byte[] blocks_3;
    public static byte[] lights_3;
    /// <summary>
    /// Chunk mesh prefab chosen in Start from the block shadow setting and instantiated by
    /// update_chunks for every chunk that first needs a block mesh.
    /// </summary>
    private GameObject i_prefabMultiCube;
    /// <summary>
    /// Set by check_default_map_exists once the server's map info has been applied; until then
    /// update_chunks returns early on clients.
    /// </summary>
    public bool is_basic_info_done;
    /// <summary>
    /// Sent with each chunk request so the server may answer with a flag alone when the client can
    /// fill the chunk from its own default map.
    /// </summary>
    public bool default_map_exists;
    /// <summary>
    /// Count of chunk replies received in world type 1; compared with required_sync_chunk to drive
    /// the loading bar and the sync-complete message.
    /// </summary>
    private int synced_chunk_num;
    /// <summary>
    /// Chunk picked by the current pass of update_chunks; the nested search loops use its being
    /// non-null as their signal to stop.
    /// </summary>
    private static Chunk upChk;
    /// <summary>
    /// Field that holds the player, refreshed at the start of update_chunks; call_update_chunks
    /// reads it, so it must be set first.
    /// </summary>
    private static MyField _player_fld;
    /// <summary>
    /// Seconds accumulated since the last zombie spawn; manage_enemy_spawn resets it to zero on
    /// each spawn.
    /// </summary>
    public float zombie_time_counter;
    /// <summary>
    /// Rises by one for every zombie spawned by manage_enemy_spawn and selects both the zombie
    /// preset and the zombie's stats.
    /// </summary>
    public static int game_level;
    private bool will_prepare_for_next_wave;
    /// <summary>
    /// gene_drop_item folds these constants into a literal 0.103, which is probability_titan_call
    /// plus probability_health_pack; changing either constant alone will not move that band.
    /// </summary>
    private const float probability_base_ammo = 0.25f;
    private const float probability_health_pack = 0.1f;
    private const float probability_titan_call = 0.003f;
    public const float ammo_boost_rate = 0.05f;
    /// <summary>
    /// Cached ammo drop chance; it only changes when refresh_probability_ammo runs. With four
    /// bought weapons it is 0.25 * (1 + 4 * 0.05) = 0.3.
    /// </summary>
    private static float probability_ammo;
    /// <summary>
    /// Number of chunk replies a world type 1 client waits for; defaults to 1 and is set to
    /// CHUNKMAX * CHUNKVMAX * CHUNKMAX in set_map_basic_info, for example 4 * 2 * 4 = 32.
    /// </summary>
    private int required_sync_chunk;
    /// <summary>
    /// Minimum seconds between zombie spawns, compared against zombie_time_counter.
    /// </summary>
    public float zombie_interval_time;
    /// <summary>
    /// Field radius around the player searched by update_chunks and call_update_chunks. The loops
    /// run from x - range up to but not including x + range, so with the player in field 5 and
    /// range 3 they visit fields 2 through 7.
    /// </summary>
    private static int _upd_range = 3;
    /// <summary>
    /// Upper bound on passes in one update_chunks call; only immediate calls go past the first
    /// pass.
    /// </summary>
    private static int _update_count = 5;

    /// <summary>
    /// Sets the defaults that Unity keeps unless serialized values replace them.
    /// </summary>
    public FlexiObjectSpawn()
    {
        this.required_sync_chunk = 1;
        this.zombie_interval_time = 2f;
        return;
    }

    /// <summary>
    /// Handlers are registered only for network games. Server handlers go on NetworkServer, and
    /// client handlers only when acting as a client. Request and reply ids come in pairs: 201/202
    /// for chunks, 221/222 for bullet lines, 233/234 for effects, 236/237 for block objects and
    /// 238/239 for block changes.
    /// </summary>
    private void Awake()
    {
        SP = this;
        if (!FlexiNetworkManager.is_local_game())
        {
            NetworkServer.RegisterHandler(201, new NetworkMessageDelegate(this.request_chunk));
            NetworkServer.RegisterHandler(223, new NetworkMessageDelegate(this.command_put_sentry_gun));
            NetworkServer.RegisterHandler(225, new NetworkMessageDelegate(this.command_rpc_rocket));
            NetworkServer.RegisterHandler(235, new NetworkMessageDelegate(this.command_spawn_titan));
            NetworkServer.RegisterHandler(221, new NetworkMessageDelegate(this.command_draw_bullet_line));
            NetworkServer.RegisterHandler(233, new NetworkMessageDelegate(this.command_common_effect));
            NetworkServer.RegisterHandler(236, new NetworkMessageDelegate(this.send_reply_block_obj));
            NetworkServer.RegisterHandler(238, new NetworkMessageDelegate(this.command_change_block_obj));
            NetworkServer.RegisterHandler(244, new NetworkMessageDelegate(this.command_block_vehicle_damage));
            NetworkServer.RegisterHandler(245, new NetworkMessageDelegate(this.command_map_sync_completed));
            if (FlexiNetworkManager.is_client())
            {
                FlexiNetworkManager.SP.client.RegisterHandler(200, new NetworkMessageDelegate(this.set_map_basic_info));
                FlexiNetworkManager.SP.client.RegisterHandler(202, new NetworkMessageDelegate(this.reply_chunk3));
                FlexiNetworkManager.SP.client.RegisterHandler(222, new NetworkMessageDelegate(this.client_draw_bullet_line));
                FlexiNetworkManager.SP.client.RegisterHandler(234, new NetworkMessageDelegate(this.client_common_effect));
                FlexiNetworkManager.SP.client.RegisterHandler(237, new NetworkMessageDelegate(this.reply_block_obj));
                FlexiNetworkManager.SP.client.RegisterHandler(239, new NetworkMessageDelegate(this.client_block_change));
            }
            return;
        }
        return;
    }

    /// <summary>
    /// A block shadow setting of 0 selects block_prefabs[0] and turns shadows off; any other value
    /// selects block_prefabs[5]. The ammo chance is computed here so the first drop already
    /// reflects bought weapons.
    /// </summary>
    private void Start()
    {
        if (DataController.data_block_shadow == 0)
        {
            FmStatSharp.is_block_shadow = false;
            this.i_prefabMultiCube = flexi_prefab_manager.SP.block_prefabs[0];
        }
        else
        {
            FmStatSharp.is_block_shadow = true;
            this.i_prefabMultiCube = flexi_prefab_manager.SP.block_prefabs[5];
        }
        refresh_probability_ammo();
    }

    /// <summary>
    /// Client side of message 239: applies a block change that the server relayed from another
    /// player.
    /// </summary>
    public void client_block_change(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.ChangeBlockObjMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.ChangeBlockObjMsg>();
        this.exec_block_change(msg.netId, msg.pos, msg.block);
        return;
    }

    /// <summary>
    /// The network id is resolved in the server's object table on the server and in ClientScene's
    /// table on clients, so the id must already be registered on that side. The change itself is
    /// left to the object's ChunkMaker.
    /// </summary>
    private void exec_block_change(NetworkInstanceId p_id, Vector3 block_pos, int p_block)
    {
        ChunkMaker maker;
        if (FlexiNetworkManager.is_server())
        {
            maker = NetworkServer.objects[p_id].gameObject.GetComponent<ChunkMaker>();
        }
        else
        {
            maker = ClientScene.objects[p_id].gameObject.GetComponent<ChunkMaker>();
        }
        maker.rpc_block_change(block_pos, p_block);
    }

    private void client_common_effect(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.CommonEffectMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.CommonEffectMsg>();
        this.exec_common_effect(msg.effect_index, msg.pos, msg.rot);
        return;
    }

    private void client_draw_bullet_line(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.DrawBulletLineMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.DrawBulletLineMsg>();
        this.exec_draw_bullet_line(msg.start_pos, msg.end_pos);
        return;
    }

    /// <summary>
    /// Server handler for message 244. Builds a BulletMes from the sent owner, weapon, damage and
    /// team, with both vector arguments set to Vector3.zero, and applies it to the block vehicle
    /// named by netId.
    /// </summary>
    public void command_block_vehicle_damage(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.BlockVehicleDamageMsg msg;
        ChunkMaker maker;
        BulletMes mes;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.BlockVehicleDamageMsg>();
        maker = NetworkServer.objects[msg.netId].gameObject.GetComponent<ChunkMaker>();
        mes = BulletMes.create_mes(msg.networkPlayer, msg.weapon_id, msg.damage, Vector3.zero, msg.team_id, Vector3.zero);
        maker.block_vehicle_damage(mes);
        return;
    }

    /// <summary>
    /// Server handler for message 238: relays the change as message 239 to every connection except
    /// the sender, then applies it to the server's own copy of the object.
    /// </summary>
    public void command_change_block_obj(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.ChangeBlockObjMsg msg;
        FlexiRemoteMsg.ChangeBlockObjMsg relay_msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.ChangeBlockObjMsg>();
        relay_msg = new FlexiRemoteMsg.ChangeBlockObjMsg();
        relay_msg.block = msg.block;
        relay_msg.pos = msg.pos;
        relay_msg.netId = msg.netId;
        for (int i = 0; i < NetworkServer.connections.Count; i++)
        {
            NetworkConnection conn = NetworkServer.connections[i];
            // Connection slots can be null after a disconnect, so they are skipped, as is the
            // connection the request came from.
            if (conn != null && conn.connectionId != netMsg.conn.connectionId)
            {
                conn.Send(239, relay_msg);
            }
        }
        this.exec_block_change(msg.netId, msg.pos, msg.block);
    }

    /// <summary>
    /// Server handler for message 233. The effect is relayed as 234 to all other connections on
    /// channel 1 and then played on the server. The sender is excluded because common_effect
    /// already played it locally before sending.
    /// </summary>
    private void command_common_effect(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.CommonEffectMsg msg;
        FlexiRemoteMsg.CommonEffectMsg relay_msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.CommonEffectMsg>();
        relay_msg = new FlexiRemoteMsg.CommonEffectMsg();
        relay_msg.effect_index = msg.effect_index;
        relay_msg.pos = msg.pos;
        relay_msg.rot = msg.rot;
        for (int i = 0; i < NetworkServer.connections.Count; i++)
        {
            NetworkConnection conn = NetworkServer.connections[i];
            if (conn != null && conn.connectionId != netMsg.conn.connectionId)
            {
                conn.SendByChannel(234, relay_msg, 1);
            }
        }
        this.exec_common_effect(msg.effect_index, msg.pos, msg.rot);
    }

    /// <summary>
    /// Server handler for message 221. The line is relayed as 222 to every connection except the
    /// sender, since draw_bullet_line drew it locally, and then drawn on the server.
    /// </summary>
    private void command_draw_bullet_line(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.DrawBulletLineMsg msg;
        FlexiRemoteMsg.DrawBulletLineMsg relay_msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.DrawBulletLineMsg>();
        relay_msg = new FlexiRemoteMsg.DrawBulletLineMsg();
        relay_msg.start_pos = msg.start_pos;
        relay_msg.end_pos = msg.end_pos;
        for (int i = 0; i < NetworkServer.connections.Count; i++)
        {
            NetworkConnection conn = NetworkServer.connections[i];
            if (conn != null && conn.connectionId != netMsg.conn.connectionId)
            {
                conn.SendByChannel(222, relay_msg, 1);
            }
        }
        this.exec_draw_bullet_line(relay_msg.start_pos, relay_msg.end_pos);
    }

    /// <summary>
    /// Server handler for message 245. Marks the first player whose networkPlayer matches as
    /// map-synced and asks the mine controller to recheck the PvP player count. Nothing changes if
    /// no player matches.
    /// </summary>
    public void command_map_sync_completed(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.MapSyncCompletedMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.MapSyncCompletedMsg>();
        for (int i = 0; i < FPSPlayerNodeFm.playerList.Count; i++)
        {
            if (FPSPlayerNodeFm.playerList[i].networkPlayer == msg.networkPlayer)
            {
                FPSPlayerNodeFm.playerList[i].is_map_synced = true;
                FlexiMineController.SP.check_pvp_player_count();
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing when the owner already has as many sentries as check_sentry_count allows. The
    /// attack power is scaled by the level weapon boost on the caller's side, so the server
    /// receives the final value.
    /// </summary>
    public void put_sentry_gun(Vector3 block_pos)
    {
        if (!FPSPlayerNodeFm.check_sentry_count(FlexiNetworkManager.get_default_owner()))
        {
            return;
        }
        if (FlexiNetworkManager.is_local_game())
        {
            this.exec_put_sentry_gun(block_pos, FmStatSharp.sentry_attack_power * FlexiLevelManager.level_boost_weapon, FmStatSharp.sentry_stock_ammo, FlexiNetworkManager.get_default_owner());
            // The satellite list is rebuilt by tag after each placement so targeting through
            // get_nearest_player_obj sees the new object.
            FlexiGameController.satellite_objs = GameObject.FindGameObjectsWithTag("satellite");
        }
        else
        {
            FlexiRemoteMsg.PutSentryGunMsg msg = new FlexiRemoteMsg.PutSentryGunMsg();
            msg.pos = block_pos;
            msg.attack_power = FmStatSharp.sentry_attack_power * FlexiLevelManager.level_boost_weapon;
            msg.stock_ammo = FmStatSharp.sentry_stock_ammo;
            msg.networkPlayer = FlexiNetworkManager.get_default_owner();
            FlexiNetworkManager.SP.client.Send(223, msg);
        }
    }

    /// <summary>
    /// Server handler for message 223: builds the gun with the sent values, network-spawns it so
    /// clients get a copy, and rebuilds the satellite list.
    /// </summary>
    private void command_put_sentry_gun(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.PutSentryGunMsg msg;
        GameObject gun_obj;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.PutSentryGunMsg>();
        gun_obj = this.exec_put_sentry_gun(msg.pos, msg.attack_power, msg.stock_ammo, msg.networkPlayer);
        NetworkServer.Spawn(gun_obj);
        FlexiGameController.satellite_objs = GameObject.FindGameObjectsWithTag("satellite");
        return;
    }

    /// <summary>
    /// A local game or the server spawns the rocket at once. A pure client sends message 225, and
    /// the server runs spawn_rocket in command_rpc_rocket.
    /// </summary>
    public void send_rpc_rocket(Vector3 p_pos, Quaternion p_rot, float p_damage, int p_weapon_id, int p_np, float p_spread, int p_team_id)
    {
        if (FlexiNetworkManager.is_local_game())
        {
            this.spawn_rocket(p_pos, p_rot, p_damage, p_weapon_id, p_np, p_spread, p_team_id);
            return;
        }
        if (FlexiNetworkManager.is_server())
        {
            this.spawn_rocket(p_pos, p_rot, p_damage, p_weapon_id, p_np, p_spread, p_team_id);
            return;
        }
        FlexiRemoteMsg.RocketSpawnMsg msg = new FlexiRemoteMsg.RocketSpawnMsg();
        msg.pos = p_pos;
        msg.rot = p_rot;
        msg.weapon_id = p_weapon_id;
        msg.damage = p_damage;
        msg.networkPlayer = p_np;
        msg.spread = p_spread;
        msg.team_id = p_team_id;
        FlexiNetworkManager.SP.client.Send(225, msg);
    }

    private void command_rpc_rocket(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.RocketSpawnMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.RocketSpawnMsg>();
        this.spawn_rocket(msg.pos, msg.rot, msg.damage, msg.weapon_id, msg.networkPlayer, msg.spread, msg.team_id);
        return;
    }

    /// <summary>
    /// Weapon ids 116 and 114 carry an EnemyFire component and all others a FlexiRocket, and both
    /// receive the same owner, weapon, damage and team. The prefab comes from get_rocket_prefab, so
    /// the id must be in one of its four groups.
    /// </summary>
    public void spawn_rocket(Vector3 pos, Quaternion rot, float p_damage, int p_weapon_id, int p_np, float p_spread, int p_team_id)
    {
        GameObject rocket = Object.Instantiate<GameObject>(this.get_rocket_prefab(p_weapon_id), pos, rot);
        if (p_weapon_id == 116 || p_weapon_id == 114)
        {
            EnemyFire fire = rocket.GetComponent<EnemyFire>();
            fire.set_info(p_np, p_weapon_id, p_damage, p_team_id);
        }
        else
        {
            FlexiRocket flexi_rocket = rocket.GetComponent<FlexiRocket>();
            flexi_rocket.set_info(p_np, p_weapon_id, p_damage, p_team_id);
        }
        // Spread gives a cone. The rocket first rolls by a random whole degree from 0 to 359 about
        // its forward axis, then yaws by up to spread degrees either way. With spread 5, the yaw
        // lands in -5 to 5 about a randomly turned axis.
        if (p_spread != 0f)
        {
            rocket.transform.Rotate(0f, 0f, Random.Range(0, 360));
            rocket.transform.Rotate(0f, Random.Range(-p_spread, p_spread), 0f);
        }
        // Ids 106 and 117 get a one-time push of 1500 along the unspread rotation rot, not along
        // the randomized transform.
        if (p_weapon_id == 106 || p_weapon_id == 117)
        {
            rocket.GetComponent<Rigidbody>().AddForce(rot * Vector3.forward * 1500f);
        }
        // Only the server network-spawns, so clients see the rocket through the network instead of
        // creating their own.
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(rocket);
        }
    }

    /// <summary>
    /// Plays effect 3 at the position and shares it with the other players through common_effect.
    /// </summary>
    public void titan_spawn_eff(Vector3 p_pos)
    {
        this.common_effect(3, p_pos, Quaternion.identity);
    }

    /// <summary>
    /// Same routing as send_rpc_rocket: a local game or the server creates the titan, and a client
    /// sends message 235.
    /// </summary>
    public void spawn_titan(int p_titan_type, Vector3 spawn_pos)
    {
        if (FlexiNetworkManager.is_local_game())
        {
            this.exec_spawn_titan(p_titan_type, spawn_pos);
        }
        else if (FlexiNetworkManager.is_server())
        {
            this.exec_spawn_titan(p_titan_type, spawn_pos);
        }
        else
        {
            FlexiRemoteMsg.SpawnTitanMsg msg = new FlexiRemoteMsg.SpawnTitanMsg();
            msg.type = p_titan_type;
            msg.pos = spawn_pos;
            FlexiNetworkManager.SP.client.Send(235, msg);
        }
    }

    private void command_spawn_titan(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.SpawnTitanMsg msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.SpawnTitanMsg>();
        this.exec_spawn_titan(msg.type, msg.pos);
        return;
    }

    /// <summary>
    /// Plays the effect locally first, then shares it. A client sends 233 to the server, which
    /// relays it to the others. The server sends 234 to every connection on channel 1.
    /// </summary>
    public void common_effect(int p_eff_index, Vector3 p_pos, Quaternion p_rot)
    {
        this.exec_common_effect(p_eff_index, p_pos, p_rot);
        if (!FlexiNetworkManager.is_local_game())
        {
            FlexiRemoteMsg.CommonEffectMsg msg = new FlexiRemoteMsg.CommonEffectMsg();
            msg.effect_index = p_eff_index;
            msg.pos = p_pos;
            msg.rot = p_rot;
            if (FlexiNetworkManager.is_client())
            {
                FlexiNetworkManager.SP.client.SendByChannel(233, msg, 1);
            }
            else
            {
                NetworkServer.SendByChannelToAll(234, msg, 1);
            }
        }
    }

    /// <summary>
    /// The index selects from flexi_prefab_manager's effect prefab list and must be within it.
    /// </summary>
    private void exec_common_effect(int p_eff_index, Vector3 p_pos, Quaternion p_rot)
    {
        Object.Instantiate<GameObject>(flexi_prefab_manager.SP.effect_prefabs[p_eff_index], p_pos, p_rot);
    }

    /// <summary>
    /// The gun sits at the block position shifted by (-0.5, -1, -0.5), so block (4, 7, 9) gives
    /// (3.5, 6, 8.5). The team comes from the owner's player node when one is found; otherwise the
    /// prefab's own team_id stays.
    /// </summary>
    private GameObject exec_put_sentry_gun(Vector3 block_pos, float p_attack_power, int p_stock_ammo, int p_np)
    {
        FPSPlayerNodeFm fm;
        sentry_gun_cs scs;
        GameObject gun_obj;
        gun_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[3], block_pos + new Vector3(-0.5f, -1f, -0.5f), Quaternion.identity);
        scs = gun_obj.GetComponent<sentry_gun_cs>();
        scs.stock_ammo = p_stock_ammo;
        scs.attack_power = p_attack_power;
        scs.owner = p_np;
        fm = FPSPlayerNodeFm.get_player_by_np(p_np);
        if (fm != null)
        {
            scs.team_id = fm.team_id;
        }
        return gun_obj;
    }

    /// <summary>
    /// Only the first two entries of the array are used, as the start and end of the line, so it
    /// needs at least two. The line is drawn locally and then shared the same way as common_effect.
    /// </summary>
    public void draw_bullet_line(Vector3[] p_pos)
    {
        this.exec_draw_bullet_line(p_pos);
        if (!FlexiNetworkManager.is_local_game())
        {
            FlexiRemoteMsg.DrawBulletLineMsg msg = new FlexiRemoteMsg.DrawBulletLineMsg();
            msg.start_pos = p_pos[0];
            msg.end_pos = p_pos[1];
            if (FlexiNetworkManager.is_client())
            {
                FlexiNetworkManager.SP.client.SendByChannel(221, msg, 1);
            }
            else
            {
                NetworkServer.SendByChannelToAll(222, msg, 1);
            }
        }
    }

    private void exec_draw_bullet_line(Vector3[] p_pos)
    {
        this.exec_draw_bullet_line(p_pos[0], p_pos[1]);
        return;
    }

    /// <summary>
    /// Instantiates effect_prefabs[6] and sets its LineRenderer's positions 0 and 1 to the given
    /// ends.
    /// </summary>
    private void exec_draw_bullet_line(Vector3 s_pos, Vector3 e_pos)
    {
        GameObject line_obj;
        LineRenderer renderer;
        line_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.effect_prefabs[6]);
        renderer = line_obj.GetComponent<LineRenderer>();
        renderer.SetPosition(0, s_pos);
        renderer.SetPosition(1, e_pos);
        return;
    }

    /// <summary>
    /// Every titan faces 180 degrees of yaw and starts with 200 hp whatever its type. Only the
    /// server network-spawns it.
    /// </summary>
    private void exec_spawn_titan(int p_titan_type, Vector3 spawn_pos)
    {
        GameObject titan_obj;
        TitanController controller;
        titan_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.get_prefab_by_titan_type(p_titan_type), spawn_pos, Quaternion.identity);
        titan_obj.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        controller = titan_obj.GetComponent<TitanController>();
        controller.hp = 200f;
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(titan_obj);
        }
    }

    /// <summary>
    /// The drum is tipped -90 degrees about x, and its explosive keeps a reference to the given
    /// object. Only the server network-spawns it.
    /// </summary>
    public void generate_oil_drum(Vector3 p_pos, GameObject p_obj)
    {
        GameObject drum_obj;
        FlexiExplosive explosive;
        drum_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[7], p_pos, Quaternion.Euler(-90f, 0f, 0f));
        explosive = drum_obj.GetComponent<FlexiExplosive>();
        explosive.base_obj = p_obj;
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(drum_obj);
        }
    }

    /// <summary>
    /// The percentage shown for the ammo boost: bought weapons times 5, cut to a whole number by
    /// the cast. Three weapons give about 15.
    /// </summary>
    public static int get_ammo_boost_percent()
    {
        return (int)(ShopItem.get_bought_weapon_count() * ammo_boost_rate * 100f);
    }

    /// <summary>
    /// Maps weapon ids in groups of two or three to entries of enemy_bullets and returns null for
    /// any other id.
    /// </summary>
    private GameObject get_rocket_prefab(int p_weapon_id)
    {
        if (p_weapon_id == 105 || p_weapon_id == 151 || p_weapon_id == 156)
        {
            return flexi_prefab_manager.SP.enemy_bullets[1];
        }
        if (p_weapon_id == 109 || p_weapon_id == 113)
        {
            return flexi_prefab_manager.SP.enemy_bullets[7];
        }
        if (p_weapon_id == 106 || p_weapon_id == 117)
        {
            return flexi_prefab_manager.SP.enemy_bullets[6];
        }
        if (p_weapon_id == 116 || p_weapon_id == 114)
        {
            return flexi_prefab_manager.SP.enemy_bullets[8];
        }
        return null;
    }

    /// <summary>
    /// The preset follows game_level divided by the stage's z_preset_interval. With level 25 and an
    /// interval of 10 it is preset 2. Past the last preset a random one is chosen.
    /// </summary>
    public int get_spawn_zombie_index()
    {
        int[][] presets = FmStatSharp.current_game_stage.zombie_preset;
        int preset_index = (int)Mathf.Floor(game_level / FmStatSharp.current_game_stage.z_preset_interval);
        int[] preset;
        if (preset_index <= presets.Length - 1)
        {
            preset = presets[preset_index];
        }
        else
        {
            // The range stops just short of the array length, so flooring yields a valid index.
            // For a length of 3 the roll lies in [0, 2.99) and gives 0, 1 or 2.
            int random_index = (int)Mathf.Floor(Random.Range(0f, presets.Length - 0.01f));
            preset = presets[random_index];
        }
        int zombie_index = (int)Mathf.Floor(Random.Range(0f, preset.Length - 0.01f));
        return preset[zombie_index];
    }

    /// <summary>
    /// With int bounds, Random.Range returns a whole number from -offset to offset - 1. The result
    /// is clamped to 0 through the world width CHUNKMAX * CHUNKSZ * FLDMAX. For example, block x
    /// 10, offset 50 and a roll of -30 give -20, clamped to 0. The column is then converted to its
    /// floor block and to world space.
    /// </summary>
    public static Vector3 get_enemy_spawn_pos(Vector3 p_pos, int offset)
    {
        Vector3 block_pos;
        int pos_x;
        int pos_z;
        block_pos = MyWorld.getCurrentBlockPos(p_pos);
        pos_x = (int)Mathf.Min(Mathf.Max(block_pos.x + Mathf.Floor(Random.Range(-offset, offset)), 0f), (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX);
        pos_z = (int)Mathf.Min(Mathf.Max(block_pos.z + Mathf.Floor(Random.Range(-offset, offset)), 0f), (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX);
        return MyWorld.getBlockRealPos(MyWorld.getFloorPos(pos_x, pos_z));
    }

    /// <summary>
    /// A team id of -1 means no team is excluded.
    /// </summary>
    public static GameObject get_nearest_player_obj(Vector3 p_self_pos, bool p_search_satellite)
    {
        return get_nearest_player_obj(p_self_pos, p_search_satellite, -1);
    }

    /// <summary>
    /// An owner of -2 means no owner is excluded.
    /// </summary>
    public static GameObject get_nearest_player_obj(Vector3 p_self_pos, bool p_search_satellite, int p_self_team_id)
    {
        return get_nearest_player_obj(p_self_pos, p_search_satellite, p_self_team_id, -2);
    }

    /// <summary>
    /// Searches three groups in order and keeps the closest match: satellite objects when asked,
    /// then other players, then the local player. Returns null when none qualifies.
    /// </summary>
    public static GameObject get_nearest_player_obj(Vector3 p_self_pos, bool p_search_satellite, int p_self_team_id, int p_self_owner)
    {
        GameObject nearest = null;
        float nearest_dist = float.PositiveInfinity;
        float dist;
        if (p_search_satellite)
        {
            for (int i = 0; i < FlexiGameController.satellite_objs.Length; i++)
            {
                if (FlexiGameController.satellite_objs[i] == null)
                {
                    continue;
                }
                if (p_self_team_id != -1)
                {
                    sentry_gun_cs scs = FlexiGameController.satellite_objs[i].GetComponent<sentry_gun_cs>();
                    if (scs != null && p_self_team_id == scs.team_id)
                    {
                        continue;
                    }
                }
                dist = Vector3.Distance(FlexiGameController.satellite_objs[i].transform.position, p_self_pos);
                // A distance of exactly zero is skipped in the satellite search, which keeps an
                // object at the query point from choosing itself. The player searches have no such
                // check.
                if (dist != 0f && dist < nearest_dist)
                {
                    nearest = FlexiGameController.satellite_objs[i];
                    nearest_dist = dist;
                }
            }
        }
        if (FlexiGameController.other_player_objs != null)
        {
            for (int i = 0; i < FlexiGameController.other_player_objs.Length; i++)
            {
                // Null entries and players on layers 8 or 18 are never candidates.
                if (FlexiGameController.other_player_objs[i] == null || FlexiGameController.other_player_objs[i].layer == 8 || FlexiGameController.other_player_objs[i].layer == 18)
                {
                    continue;
                }
                if (p_self_team_id != -1)
                {
                    OtherPlayerController controller = FlexiGameController.other_player_objs[i].GetComponent<OtherPlayerController>();
                    if (controller != null && p_self_team_id == controller.get_player_team_id())
                    {
                        continue;
                    }
                }
                if (p_self_owner != -2)
                {
                    OtherPlayerController controller2 = FlexiGameController.other_player_objs[i].GetComponent<OtherPlayerController>();
                    if (controller2 != null && p_self_owner == controller2.owner)
                    {
                        continue;
                    }
                }
                dist = Vector3.Distance(FlexiGameController.other_player_objs[i].transform.position, p_self_pos);
                if (dist < nearest_dist)
                {
                    nearest = FlexiGameController.other_player_objs[i];
                    nearest_dist = dist;
                }
            }
        }
        // The local player counts only on a non-dedicated instance when its layer is not 18 and
        // the team and owner filters do not exclude it.
        if (!FmStatSharp.is_dedicated && vp_FPSPlayer.SP.gameObject.layer != 18)
        {
            if (p_self_team_id == -1 || vp_FPSPlayer.SP.get_team_id() != p_self_team_id)
            {
                if (p_self_owner == -2 || FlexiNetworkManager.get_default_owner() != p_self_owner)
                {
                    dist = Vector3.Distance(vp_FPSPlayer.SP.gameObject.transform.position, p_self_pos);
                    if (dist < nearest_dist)
                    {
                        nearest = vp_FPSPlayer.SP.gameObject;
                        nearest_dist = dist;
                    }
                }
            }
        }
        return nearest;
    }

    /// <summary>
    /// One roll picks a single outcome from stacked bands. A roll up to 0.003 gives
    /// object_prefabs[8], up to 0.103 gives object_prefabs[11], and up to 0.103 + probability_ammo
    /// gives object_prefabs[9]. With an ammo chance of 0.3, a roll of 0.25 drops ammo and 0.5 drops
    /// nothing. Items appear one unit above the position and are only instantiated locally.
    /// </summary>
    public void gene_drop_item(Vector3 p_pos)
    {
        float roll;
        roll = Random.Range(0f, 1f);
        if (roll <= probability_titan_call)
        {
            Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[8], p_pos + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        else if (roll <= 0.103f)
        {
            Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[11], p_pos + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        else if (roll <= 0.103f + probability_ammo)
        {
            Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[9], p_pos + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Divides the real zombie level by ten and rounds up, so a real level of 25 shows as 3.
    /// </summary>
    public static int get_zombie_level_for_disp(int p_level)
    {
        return (int)Mathf.Ceil(ZombieInfo.get_real_zombie_level(p_level) / 10f);
    }

    private GameObject get_zombie_prefab(int zombie_type)
    {
        return flexi_prefab_manager.SP.zombie_prefabs[zombie_type];
    }

    public void spawn_zombie(int zombie_type, int p_game_level)
    {
        this.spawn_zombie(zombie_type, p_game_level, Vector3.zero);
    }

    /// <summary>
    /// Vector3.zero acts as "choose a spawn point", so the exact origin cannot be requested. In
    /// world type 1 the game controller picks the point; otherwise it is a random floor block
    /// within 50 of the player, and a spawn effect marks it. Stats come from ZombieInfo for the
    /// given level, and max_hp is copied from the starting hp.
    /// </summary>
    public void spawn_zombie(int zombie_type, int p_game_level, Vector3 p_pos)
    {
        Vector3 spawn_pos;
        if (p_pos != Vector3.zero)
        {
            spawn_pos = p_pos;
        }
        else
        {
            if (FmStatSharp.world_type == 1)
            {
                spawn_pos = FlexiGameController.SP.get_enemy_spawn_pos2();
            }
            else
            {
                spawn_pos = get_enemy_spawn_pos(vp_FPSPlayer.SP.gameObject.transform.position, 50);
            }
            Object.Instantiate<GameObject>(flexi_prefab_manager.SP.effect_prefabs[7], spawn_pos + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        GameObject zombie = Object.Instantiate<GameObject>(this.get_zombie_prefab(zombie_type), spawn_pos, Quaternion.identity);
        FlexiCharaController chara = zombie.GetComponent<FlexiCharaController>();
        ZombieInfo info = ZombieInfo.GetZombieInfo(zombie_type);
        chara.hp = info.get_zombie_hp(p_game_level);
        chara.max_hp = chara.hp;
        chara.attack_damage = info.get_zombie_attack_damage(p_game_level);
        chara.ExpDamage = info.get_zombie_exp_damage(p_game_level);
        chara.zombie_type = zombie_type;
        chara.level = get_zombie_level_for_disp(p_game_level);
        chara.level_text = chara.level.ToString();
        Target target = zombie.GetComponent<Target>();
        target.TargetName = info.show_name;
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(zombie);
        }
    }

    /// <summary>
    /// Must be called again after weapons are bought, because gene_drop_item reads only the cached
    /// value.
    /// </summary>
    public static void refresh_probability_ammo()
    {
        probability_ammo = get_ammo_probability();
    }

    /// <summary>
    /// Base chance times (1 + bought weapons * 0.05). With no weapons it stays 0.25.
    /// </summary>
    private static float get_ammo_probability()
    {
        float probability;
        probability = probability_base_ammo;
        probability *= 1f + (ShopItem.get_bought_weapon_count() * ammo_boost_rate);
        return probability;
    }

    /// <summary>
    /// Zombies are created only by the server or a local game, and never in PvP modes.
    /// </summary>
    public bool is_zombie_spawn()
    {
        if (FlexiNetworkManager.is_client())
        {
            return false;
        }
        if (FlexiGameMode.is_pvp_mode())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Asks the game controller to show the ready items for 60 seconds.
    /// </summary>
    public void start_mission_ready_time()
    {
        FlexiGameController.SP.rpc_show_ready_items(60f);
    }

    public void all_zombies_cleared()
    {
    }

    /// <summary>
    /// A field is out of range when its distance from the player's field is more than 6 on either
    /// axis. Field (10, 3) with the player in (2, 3) differs by 8 on x and returns true. If no
    /// field holds the position, nothing is out of range.
    /// </summary>
    public static bool is_destroy_range_fld(int p_fx, int p_fz, Vector3 p_pos)
    {
        MyField field;
        field = MyWorld.getFieldWithPos(p_pos);
        if (field == null)
        {
            return false;
        }
        if (Mathf.Abs(p_fx - field.x) <= 6 && Mathf.Abs(p_fz - field.z) <= 6)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the sum of both axis distances instead, with a limit of 4. Field (3, 2) seen from (1,
    /// 1) scores 3 and is in range.
    /// </summary>
    public static bool is_load_range_fld(int p_fx, int p_fz, Vector3 p_pos)
    {
        MyField field;
        field = MyWorld.getFieldWithPos(p_pos);
        if (field != null && Mathf.Abs(p_fx - field.x) + Mathf.Abs(p_fz - field.z) <= 4)
        {
            return true;
        }
        return false;
    }

    public static GameObject load_plan_to_chunk(GameObject p_prefab, string fileName, Vector3 set_pos, bool is_center_pivot)
    {
        return load_plan_to_chunk(p_prefab, fileName, set_pos, is_center_pivot, true);
    }

    /// <summary>
    /// A .fpl name goes to the binary loader. Other plans are text files read in two passes. The
    /// first pass finds the bounding box and the second places the blocks in a cube chunk.
    /// </summary>
    public static GameObject load_plan_to_chunk(GameObject p_prefab, string fileName, Vector3 set_pos, bool is_center_pivot, bool is_network)
    {
        if (Path.GetExtension(fileName) == ".fpl")
        {
            return load_plan_to_chunk_bin(p_prefab, fileName, set_pos, is_center_pivot, is_network);
        }
        fileName = FlexiDataManager.get_file_name("_fpl/" + fileName, true);
        string line;
        // -99999 marks a bound that has not been set yet, so the first parsed line initializes all
        // six.
        int min_x = -99999;
        int max_x = -99999;
        int min_y = -99999;
        int max_y = -99999;
        int min_z = -99999;
        int max_z = -99999;
        StreamReader reader = new StreamReader(fileName);
        // The first line is read before the loop and never parsed, so a header line is skipped.
        // The loop reads the next line before using it and ends on null.
        line = reader.ReadLine();
        while (line != null)
        {
            line = reader.ReadLine();
            if (line != null)
            {
                // Strips angle brackets, quotes, equals signs and lowercase letters, then splits
                // on spaces. Field 0 is the block id and field 1 the comma-separated x, y, z;
                // field 2 is split but not used.
                string cleaned = Regex.Replace(line, "[<>\"=a-z]", string.Empty);
                string[] parts = cleaned.Split(new char[] { " "[0] });
                string[] pos_parts = parts[1].Split(new char[] { ","[0] });
                string[] extra_parts = parts[2].Split(new char[] { ","[0] });
                if (min_x == -99999 || min_x > int.Parse(pos_parts[0]))
                {
                    min_x = int.Parse(pos_parts[0]);
                }
                if (max_x == -99999 || max_x < int.Parse(pos_parts[0]))
                {
                    max_x = int.Parse(pos_parts[0]);
                }
                if (min_y == -99999 || min_y > int.Parse(pos_parts[1]))
                {
                    min_y = int.Parse(pos_parts[1]);
                }
                if (max_y == -99999 || max_y < int.Parse(pos_parts[1]))
                {
                    max_y = int.Parse(pos_parts[1]);
                }
                if (min_z == -99999 || min_z > int.Parse(pos_parts[2]))
                {
                    min_z = int.Parse(pos_parts[2]);
                }
                if (max_z == -99999 || max_z < int.Parse(pos_parts[2]))
                {
                    max_z = int.Parse(pos_parts[2]);
                }
            }
        }
        reader.Close();
        // These are extents, not counts. Coordinates 3 through 10 give size 7 but occupy 8 cells,
        // which is why the chunk side is the largest extent plus one.
        int size_x = max_x - min_x;
        int size_y = max_y - min_y;
        int size_z = max_z - min_z;
        // The preview offset is half the extents, negated, so a preview can be centered on the
        // plan.
        FmStatSharp.plan_preview_offset = new Vector3(size_x / -2f, size_y / -2f, size_z / -2f);
        Chunk chunk = new Chunk(Mathf.Max(new int[] { size_x, size_y, size_z }) + 1, -1, -1, -1, 0, 0);
        chunk.SetBlockObj(Object.Instantiate<GameObject>(p_prefab, set_pos, Quaternion.identity));
        chunk.allocate_damages();
        reader = new StreamReader(fileName);
        reader.ReadLine();
        line = reader.ReadLine();
        while (line != null)
        {
            string cleaned = Regex.Replace(line, "[<>\"=a-z]", string.Empty);
            string[] parts = cleaned.Split(new char[] { " "[0] });
            string[] pos_parts = parts[1].Split(new char[] { ","[0] });
            string[] extra_parts = parts[2].Split(new char[] { ","[0] });
            // Rotation is the ten-thousands part of the converted id, forced to 0 for blocks that
            // cannot rotate. The placed id is the converted base id, taken from the raw id modulo
            // 10000, plus rotation * 10000.
            int rotation = FlexiPlanUtil.convert_bk_id(int.Parse(parts[0])) / 10000;
            if (!flexi_block_util.is_rotatable(FlexiPlanUtil.convert_bk_id(int.Parse(parts[0]))))
            {
                rotation = 0;
            }
            // Positions are shifted so the minimum corner lands at 0, and y is raised by one.
            chunk.set_chunk_block(int.Parse(pos_parts[0]) - min_x, int.Parse(pos_parts[1]) - min_y + 1, int.Parse(pos_parts[2]) - min_z, FlexiPlanUtil.convert_bk_id(int.Parse(parts[0]) % 10000) + rotation * 10000);
            line = reader.ReadLine();
        }
        reader.Close();
        chunk.block_maker.chunk = chunk;
        // With a center pivot the mesh is offset by half the extents so the object's origin is the
        // plan's middle.
        if (is_center_pivot)
        {
            chunk.block_maker.offset_pos = new Vector3(size_x / 2f, size_y / 2f, size_z / 2f);
        }
        chunk.block_maker.SetField(chunk.blocks, Mathf.Max(new int[] { size_x, size_y, size_z }) + 1);
        return chunk.block_maker.gameObject;
    }

    /// <summary>
    /// Despite its name, this overload goes through load_plan_to_chunk, which picks the loader from
    /// the file extension.
    /// </summary>
    public static GameObject load_plan_to_chunk_bin(GameObject p_prefab, string fileName, Vector3 set_pos, bool is_center_pivot)
    {
        return load_plan_to_chunk(p_prefab, fileName, set_pos, is_center_pivot, true);
    }

    /// <summary>
    /// Loads a binary plan whose sizes are block counts. The chunk is a cube with side max(size) +
    /// 1, and with the y + 1 shift every block fits.
    /// </summary>
    public static GameObject load_plan_to_chunk_bin(GameObject p_prefab, string fileName, Vector3 set_pos, bool is_center_pivot, bool is_network)
    {
        FlexiPlan plan;
        int size_x;
        int size_y;
        int size_z;
        Chunk chunk;
        fileName = FlexiDataManager.get_file_name("_fpl/" + fileName, true);
        plan = FlexiNbt.load_plan(fileName);
        size_x = plan.x_size;
        size_y = plan.y_size;
        size_z = plan.z_size;
        FmStatSharp.plan_preview_offset = new Vector3(size_x / -2f, size_y / -2f, size_z / -2f);
        chunk = new Chunk(Mathf.Max(new int[] { size_x, size_y, size_z }) + 1, -1, -1, -1, 0, 0);
        chunk.SetBlockObj(Object.Instantiate<GameObject>(p_prefab, set_pos, Quaternion.identity));
        chunk.allocate_damages();
        // Every cell is cleared before filling so cells the plan does not cover read as empty.
        for (int index = 0; index < chunk.blocks.Length; index++)
        {
            chunk.blocks[index] = 0;
        }
        // On the server the chunk object is network-spawned before its blocks are filled.
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(chunk.block_maker.gameObject);
        }
        int block = 0;
        for (int x = 0; x < size_x; x++)
        {
            for (int y = 0; y < size_y; y++)
            {
                for (int z = 0; z < size_z; z++)
                {
                    // The plan is stored x-major, then y, then z. For sizes 4 x 3 x 5, cell (1, 2,
                    // 3) is at 1 * 15 + 2 * 5 + 3 = 28.
                    block = plan.blocks[x * size_y * size_z + y * size_z + z];
                    // Block 199 also adds an object_prefabs[18] child placed relative to the
                    // plan's center.
                    if (block == 199)
                    {
                        GameObject spawn_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[18], Vector3.zero, Quaternion.identity);
                        spawn_obj.transform.SetParent(chunk.block_maker.gameObject.transform);
                        spawn_obj.transform.localPosition = new Vector3(x - 0.5f, y + 0.5f, z - 0.5f) - new Vector3(size_x / 2f, size_y / 2f, size_z / 2f);
                    }
                    // Block 110 also adds a gun from object_prefabs[20] that is attached to the
                    // plan object at the same centered position. The server network-spawns the
                    // gun.
                    if (block == 110)
                    {
                        GameObject gun_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[20], Vector3.zero, Quaternion.identity);
                        sentry_gun_cs scs = gun_obj.GetComponent<sentry_gun_cs>();
                        scs.set_as_enemy_ship_gun(chunk.block_maker.gameObject, new Vector3(x - 0.5f, y + 0.5f, z - 0.5f) - new Vector3(size_x / 2f, size_y / 2f, size_z / 2f));
                        if (FlexiNetworkManager.is_server())
                        {
                            NetworkServer.Spawn(gun_obj);
                        }
                    }
                    // The marker block is still written into the chunk like any other block.
                    chunk.set_chunk_block(x, y + 1, z, block);
                }
            }
        }
        chunk.block_maker.chunk = chunk;
        if (is_center_pivot)
        {
            chunk.block_maker.offset_pos = new Vector3(size_x / 2f, size_y / 2f, size_z / 2f);
        }
        chunk.block_maker.SetField(chunk.blocks, Mathf.Max(new int[] { size_x, size_y, size_z }) + 1);
        return chunk.block_maker.gameObject;
    }

    /// <summary>
    /// Builds two objects from one plan. The visible, networked block object is put on layer 23. An
    /// invisible clone on layer 29 with a convex collider and a gravity-free, rotation-locked
    /// rigidbody does the physics. FlexiSyncTransform makes the visible object follow the clone,
    /// which is returned.
    /// </summary>
    public static GameObject load_plan_to_vehicle(GameObject p_prefab, string fileName, Vector3 set_pos)
    {
        GameObject plan_obj;
        ChunkMaker maker;
        FlexiNetworkBlockObj block_obj_comp;
        GameObject body_obj;
        Rigidbody body;
        FlexiSyncTransform transform;
        plan_obj = load_plan_to_chunk(p_prefab, fileName, set_pos, true, true);
        plan_obj.layer = 23;
        // The server stores the plan file name and offset on the network component of the visible
        // object.
        if (FlexiNetworkManager.is_server())
        {
            maker = plan_obj.GetComponent<ChunkMaker>();
            block_obj_comp = plan_obj.GetComponent<FlexiNetworkBlockObj>();
            block_obj_comp.plan_file_name = fileName;
            block_obj_comp.offset_pos = maker.offset_pos;
        }
        // The clone copies every component. The network components are then destroyed on the
        // clone, and FlexiBlockDropShip is destroyed on the visible object, so the clone alone
        // keeps the drop ship logic.
        body_obj = Object.Instantiate<GameObject>(plan_obj, plan_obj.transform.position, plan_obj.transform.rotation);
        body_obj.layer = 29;
        body_obj.GetComponent<MeshCollider>().convex = true;
        body_obj.GetComponent<MeshRenderer>().enabled = false;
        Object.Destroy(body_obj.GetComponent<NetworkTransform>());
        Object.Destroy(body_obj.GetComponent<FlexiNetworkTransform>());
        Object.Destroy(body_obj.GetComponent<FlexiNetworkBlockObj>());
        Object.Destroy(body_obj.GetComponent<NetworkIdentity>());
        Object.Destroy(plan_obj.GetComponent<FlexiBlockDropShip>());
        body = body_obj.AddComponent<Rigidbody>();
        body.mass = 100f;
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        transform = plan_obj.AddComponent<FlexiSyncTransform>();
        transform.target_transform = body_obj.transform;
        transform.set_convex_obj_to_chunk();
        return body_obj;
    }

    /// <summary>
    /// The ship type comes from the level and is loaded 25 units above the drop ship spawn center.
    /// Hp and displayed level come from the same level, and the ship circles waypoints 20 units
    /// around that center. The name and level text are stored on both the target component and the
    /// network block component.
    /// </summary>
    public static GameObject spawn_enemy_drop_ship(int p_game_level)
    {
        Vector3 center_pos = FlexiBlockDropShip.get_spawn_center_pos();
        ZombieInfo info = ZombieInfo.GetZombieInfo(ZombieInfo.get_enemy_ship_index_by_level(p_game_level));
        GameObject ship_obj = load_plan_to_vehicle(flexi_prefab_manager.SP.block_prefabs[6], info.fpl_file, center_pos + new Vector3(0f, 25f, 0f));
        FlexiBlockDropShip ship = ship_obj.GetComponent<FlexiBlockDropShip>();
        ship.zombie_type = info.type;
        ship.hp = info.get_zombie_hp(p_game_level);
        ship.max_hp = ship.hp;
        Debug.Log("Ship HP : " + ship.hp);
        ship.level = get_zombie_level_for_disp(p_game_level);
        string level_text = ship.level.ToString();
        ship.set_around_waypoints(center_pos, 20f);
        ship.attach_target_comp(info.show_name, level_text);
        ship.net_block_comp.show_name = info.show_name;
        ship.net_block_comp.level_text = level_text;
        return ship_obj;
    }

    /// <summary>
    /// Called each frame. Time builds up until it passes the interval, and then at most one zombie
    /// spawns per call. That happens only while the controller allows zombies and fewer than 8
    /// exist.
    /// </summary>
    public void manage_enemy_spawn()
    {
        if (!this.is_zombie_spawn())
        {
            return;
        }
        this.zombie_time_counter += Time.deltaTime;
        if (FlexiGameController.SP.is_gene_zombie && this.zombie_time_counter > this.zombie_interval_time && FlexiCharaController.exist_zombies_num < 8)
        {
            this.zombie_time_counter = 0f;
            // The level rises before the spawn, so the first zombie uses level 1.
            game_level += 1;
            SP.spawn_zombie(this.get_spawn_zombie_index(), game_level);
        }
    }

    /// <summary>
    /// Not used in edit mode. Scans the world's block grid and creates the marker objects the map
    /// stores as special block ids, then rebuilds the spawn point lists from tags. Each axis stops
    /// one short of CHUNKMAX * CHUNKSZ, or CHUNKVMAX * CHUNKSZ for y, so the last index on each
    /// axis is not scanned.
    /// </summary>
    public void put_real_objs()
    {
        if (FmStatSharp.is_edit_mode)
        {
            return;
        }
        int cp_id = 1;
        int block;
        GameObject spawned_obj;
        FlexiControlPoint point;
        float angle;
        for (int y = 0; y < MyWorld.CHUNKVMAX * MyWorld.CHUNKSZ - 1; y++)
        {
            for (int x = 0; x < MyWorld.CHUNKMAX * MyWorld.CHUNKSZ - 1; x++)
            {
                for (int z = 0; z < MyWorld.CHUNKMAX * MyWorld.CHUNKSZ - 1; z++)
                {
                    block = MyWorld.getBlock(x, y, z);
                    // Objects sit half a block below the block index on every axis.
                    Vector3 pos = new Vector3(x, y, z) + new Vector3(-0.5f, -0.5f, -0.5f);
                    if (block == 121)
                    {
                        spawned_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[19], pos, Quaternion.identity);
                        // This name is how put_satellite_for_mission later finds the point.
                        spawned_obj.name = "satellite_spawn";
                    }
                    else if (block == 199)
                    {
                        Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[0], pos, Quaternion.identity);
                    }
                    else if (block == 212)
                    {
                        // Block 212 creates the same object as 199, except in team-base PvP mode.
                        if (!FlexiGameMode.is_team_base_pvp_mode())
                        {
                            Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[0], pos, Quaternion.identity);
                        }
                    }
                    else if (block == 205)
                    {
                        Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[1], pos, Quaternion.identity);
                    }
                    else if (block == 204)
                    {
                        Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[2], pos, Quaternion.identity);
                    }
                    else if (block == 213)
                    {
                        // Control points exist only on the server in control-point PvP mode. They
                        // are numbered from 1 in scan order: y, then x, then z.
                        if (FlexiNetworkManager.is_server() && FlexiGameMode.is_control_point_pvp_mode())
                        {
                            spawned_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[21], pos, Quaternion.identity);
                            point = spawned_obj.GetComponent<FlexiControlPoint>();
                            point.set_cp_id(cp_id);
                            cp_id += 1;
                            NetworkServer.Spawn(spawned_obj);
                        }
                    }
                    else if (block % 10000 == 170)
                    {
                        angle = 0f;
                        if (block / 10000 == 0)
                        {
                            angle = 0f;
                        }
                        else if (block / 10000 == 1)
                        {
                            angle = 90f;
                        }
                        else if (block / 10000 == 2)
                        {
                            angle = 180f;
                        }
                        else if (block / 10000 == 3)
                        {
                            angle = 270f;
                        }
                        spawned_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[14], pos, Quaternion.identity);
                        spawned_obj.gameObject.transform.rotation = Quaternion.Euler(0f, angle, 0f);
                    }
                }
            }
        }
        FlexiGameController.enemy_spawn_objs = GameObject.FindGameObjectsWithTag("enemy_spawn");
        FlexiGameController.player_spawn_objs = GameObject.FindGameObjectsWithTag("player_spawn");
        // The combined list holds enemy spawns first and then player spawns. With 3 enemy and 2
        // player points, entries 0 to 2 are enemy points and 3 to 4 are player points 0 and 1.
        int spawn_count = FlexiGameController.enemy_spawn_objs.Length + FlexiGameController.player_spawn_objs.Length;
        FlexiGameController.spawn_objs = new GameObject[spawn_count];
        for (int i = 0; i < spawn_count; i++)
        {
            if (i < FlexiGameController.enemy_spawn_objs.Length)
            {
                FlexiGameController.spawn_objs[i] = FlexiGameController.enemy_spawn_objs[i];
            }
            else
            {
                FlexiGameController.spawn_objs[i] = FlexiGameController.player_spawn_objs[i - FlexiGameController.enemy_spawn_objs.Length];
            }
        }
    }

    /// <summary>
    /// Turns block indices into the world position used by the Vector3 overload by shifting (-0.5,
    /// -1, -0.5).
    /// </summary>
    public void put_satellite(int x, int y, int z)
    {
        this.put_satellite(new Vector3(x, y, z) + new Vector3(-0.5f, -1f, -0.5f));
        return;
    }

    /// <summary>
    /// Tipped -90 degrees about x. Only the server network-spawns it, and the tag list used for
    /// targeting is rebuilt afterwards.
    /// </summary>
    public void put_satellite(Vector3 p_pos)
    {
        GameObject satellite_obj;
        satellite_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.object_prefabs[4], p_pos, Quaternion.identity);
        satellite_obj.gameObject.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
        if (FlexiNetworkManager.is_server())
        {
            NetworkServer.Spawn(satellite_obj);
        }
        FlexiGameController.satellite_objs = GameObject.FindGameObjectsWithTag("satellite");
    }

    /// <summary>
    /// Places one satellite at every point that put_real_objs named "satellite_spawn".
    /// </summary>
    public void put_satellite_for_mission()
    {
        GameObject[] objArray;
        objArray = GameObject.FindGameObjectsWithTag("obj_spawn");
        for (int i = 0; i < objArray.Length; i++)
        {
            if (objArray[i].name == "satellite_spawn")
            {
                this.put_satellite_from_spawn_point(objArray[i]);
            }
        }
    }

    /// <summary>
    /// Undoes the half-block shift from put_real_objs, then casts back to block indices. Block (4,
    /// 7, 9) has its point at (3.5, 6.5, 8.5), which gives (4, 7, 9) again. The cast truncates
    /// toward zero.
    /// </summary>
    public void put_satellite_from_spawn_point(GameObject p_spawn_obj)
    {
        Vector3 pos;
        pos = p_spawn_obj.transform.position - new Vector3(-0.5f, -0.5f, -0.5f);
        this.put_satellite((int)pos.x, (int)pos.y, (int)pos.z);
        return;
    }

    /// <summary>
    /// Clients do nothing. The server destroys over the network and a local game destroys directly.
    /// Only tagged objects with a FlexiSatellite component are removed; other objects with the tag
    /// stay.
    /// </summary>
    public void remove_satellite_objs()
    {
        GameObject[] objArray;
        if (FlexiNetworkManager.is_client())
        {
            return;
        }
        objArray = GameObject.FindGameObjectsWithTag("satellite");
        for (int i = 0; i < objArray.Length; i++)
        {
            if (objArray[i].GetComponent<FlexiSatellite>() != null)
            {
                if (FlexiNetworkManager.is_server())
                {
                    NetworkServer.Destroy(objArray[i]);
                }
                else
                {
                    Object.Destroy(objArray[i]);
                }
            }
        }
    }

    /// <summary>
    /// When no map path is set, "human_base2.fm" is used and the folder name is derived from it. A
    /// .fm path loads as fm, and .fhd or any other extension loads as fhd.
    /// </summary>
    public void create_world()
    {
        if (FmStatManager.current_fm_file_path == string.Empty)
        {
            FmStatManager.current_fm_file_path = "human_base2.fm";
            MyWorld.map_folder_name = FmStatManager.current_fm_file_path.Replace(".fm", string.Empty);
        }
        if (Path.GetExtension(FmStatManager.current_fm_file_path) == ".fhd")
        {
            MyWorld.load_fhd_file();
        }
        else if (Path.GetExtension(FmStatManager.current_fm_file_path) == ".fm")
        {
            MyWorld.load_fm_file();
        }
        else
        {
            MyWorld.load_fhd_file();
        }
        // The movement range runs from 1.5 to one less than the full world width. The pathfinding
        // area is one field wide and centered in it.
        FlexiMoveUtil.SetMoveRange(1.5f, MyWorld.CHUNKMAX * MyWorld.CHUNKSZ * MyWorld.FLDMAX - 1);
        FlexiGameController.SP.set_astar_pos(MyWorld.CHUNKMAX * MyWorld.CHUNKSZ / 2, 0f, MyWorld.CHUNKMAX * MyWorld.CHUNKSZ / 2, MyWorld.CHUNKMAX * MyWorld.CHUNKSZ, MyWorld.CHUNKMAX * MyWorld.CHUNKSZ);
    }

    /// <summary>
    /// Client handler for message 237. Rebuilds a block object's chunk from the server's reply by
    /// decompressing the payload and converting it to shorts, then meshing it with the sent size
    /// and offset. The object must already exist in ClientScene.
    /// </summary>
    private void reply_block_obj(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.ReplyBlockObjMsg msg;
        ChunkMaker maker;
        Chunk chunk;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.ReplyBlockObjMsg>();
        maker = ClientScene.objects[msg.netId].gameObject.GetComponent<ChunkMaker>();
        chunk = new Chunk(msg.size, -1, -1, -1, 0, 0);
        chunk.block_maker = maker;
        chunk.allocate_damages();
        chunk.blocks = FlexiNbt.byte_to_short_array(CLZF2.Decompress(msg.blocks));
        maker.chunk = chunk;
        maker.offset_pos = msg.offset_pos;
        maker.SetField(chunk.blocks, msg.size);
        return;
    }

    /// <summary>
    /// Client handler for message 202. The chunk's world index is chunk + field * CHUNKMAX, so fx 1
    /// and chunk_x 2 with CHUNKMAX 4 give 6.
    /// </summary>
    public void reply_chunk3(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.ReplyChunkMsg msg;
        Chunk chunk;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.ReplyChunkMsg>();
        chunk = MyWorld.getChunk((msg.chunk_x + (msg.fx * MyWorld.CHUNKMAX)), msg.chunk_y, (msg.chunk_z + (msg.fz * MyWorld.CHUNKMAX)));
        // A default reply carries no data; the chunk is filled from the client's own copy of the
        // default map.
        if (msg.is_default)
        {
            MyWorld.getBothBox(chunk, chunk.chx * MyWorld.CHUNKSZ, chunk.chy * MyWorld.CHUNKSZ, chunk.chz * MyWorld.CHUNKSZ, (chunk.chx + 1) * MyWorld.CHUNKSZ, (chunk.chy + 1) * MyWorld.CHUNKSZ, (chunk.chz + 1) * MyWorld.CHUNKSZ);
        }
        else
        {
            MyWorld.copy_to_fld(FlexiNbt.byte_to_short_array(CLZF2.Decompress(msg.blocks)), chunk, chunk.chx * MyWorld.CHUNKSZ, chunk.chy * MyWorld.CHUNKSZ, chunk.chz * MyWorld.CHUNKSZ, (chunk.chx + 1) * MyWorld.CHUNKSZ, (chunk.chy + 1) * MyWorld.CHUNKSZ, (chunk.chz + 1) * MyWorld.CHUNKSZ);
        }
        // fld_copied, together with network_stats 2, lets update_chunks build this chunk instead
        // of requesting it again.
        chunk.fld_copied = true;
        if (FmStatSharp.world_type == 1)
        {
            this.synced_chunk_num += 1;
            // Loading progress is the fraction of replies received, for example 8 of 32 shows
            // 0.25. At the required count the loading message closes and the server is told the
            // map is synced.
            flexi_game_ui_cs.SP.set_loading_map_progress((1f * this.synced_chunk_num) / this.required_sync_chunk);
            if (this.synced_chunk_num >= this.required_sync_chunk)
            {
                flexi_game_ui_cs.SP.hide_map_loading_message();
                this.send_map_sync_completed();
            }
        }
        chunk.network_stats = 2;
        // Neighbouring chunks are refreshed because their edge faces depend on this chunk.
        MyWorld.update_edge_chunk(chunk);
    }

    /// <summary>
    /// Server handler for message 201. The field is loaded first if it is not resident, so its
    /// chunk data exists.
    /// </summary>
    public void request_chunk(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.RequestChunkMsg msg;
        Chunk chunk;
        FlexiRemoteMsg.ReplyChunkMsg reply_msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.RequestChunkMsg>();
        if (!MyWorld.flds[msg.fx, msg.fz].loaded)
        {
            MyWorld.flds[msg.fx, msg.fz].load_fld();
        }
        chunk = MyWorld.getChunk((msg.chunk_x + (msg.fx * MyWorld.CHUNKMAX)), msg.chunk_y, (msg.chunk_z + (msg.fz * MyWorld.CHUNKMAX)));
        reply_msg = new FlexiRemoteMsg.ReplyChunkMsg();
        reply_msg.fx = msg.fx;
        reply_msg.fz = msg.fz;
        reply_msg.chunk_x = msg.chunk_x;
        reply_msg.chunk_y = msg.chunk_y;
        reply_msg.chunk_z = msg.chunk_z;
        // An unchanged chunk of a map the client already has is answered with a flag alone on
        // channel 0. Otherwise the full blocks are sent on channel 2.
        if (msg.default_map_exists && !chunk.is_changed)
        {
            reply_msg.is_default = true;
            netMsg.conn.SendByChannel(202, reply_msg, 0);
        }
        else
        {
            // getBothBox fills MyWorld.work_blocks, so it must run right before that buffer is
            // compressed.
            MyWorld.getBothBox(chunk, chunk.chx * MyWorld.CHUNKSZ, chunk.chy * MyWorld.CHUNKSZ, chunk.chz * MyWorld.CHUNKSZ, (chunk.chx + 1) * MyWorld.CHUNKSZ, (chunk.chy + 1) * MyWorld.CHUNKSZ, (chunk.chz + 1) * MyWorld.CHUNKSZ);
            blocks_3 = CLZF2.Compress(FlexiNbt.short_to_byte_array(MyWorld.work_blocks));
            reply_msg.blocks = blocks_3;
            reply_msg.is_default = false;
            netMsg.conn.SendByChannel(202, reply_msg, 2);
        }
    }

    /// <summary>
    /// Client-side sender of message 244; the server applies the damage in
    /// command_block_vehicle_damage.
    /// </summary>
    public void send_block_vehicle_damage(NetworkInstanceId p_id, BulletMes p_bmes)
    {
        FlexiRemoteMsg.BlockVehicleDamageMsg msg;
        msg = new FlexiRemoteMsg.BlockVehicleDamageMsg();
        msg.damage = p_bmes.get_damage();
        msg.networkPlayer = p_bmes.owner;
        msg.weapon_id = p_bmes.weapon_id;
        msg.team_id = p_bmes.team_id;
        msg.netId = p_id;
        FlexiNetworkManager.SP.client.Send(244, msg);
        return;
    }

    /// <summary>
    /// Client-side sender of message 238. This method does not change the block locally; the server
    /// applies it and relays it to the other connections.
    /// </summary>
    public void send_change_block_obj(NetworkInstanceId p_id, Vector3 block_pos, int p_block)
    {
        FlexiRemoteMsg.ChangeBlockObjMsg msg;
        msg = new FlexiRemoteMsg.ChangeBlockObjMsg();
        msg.block = p_block;
        msg.pos = block_pos;
        msg.netId = p_id;
        FlexiNetworkManager.SP.client.Send(238, msg);
        return;
    }

    /// <summary>
    /// Server-side greeting for a new connection. It sends the world dimensions, spawn position,
    /// movement offset, world type, time of day and map file, then the current mission and team
    /// scores. In PvP before the countdown the player count is refreshed.
    /// </summary>
    public void send_map_basic_info(NetworkConnection conn)
    {
        FlexiRemoteMsg.MapBasicInfoMsg msg;
        Debug.Log("send_map_basic_info");
        msg = new FlexiRemoteMsg.MapBasicInfoMsg();
        msg.fld_max = MyWorld.FLDMAX;
        msg.c_max = MyWorld.CHUNKMAX;
        msg.v_max = MyWorld.CHUNKVMAX;
        msg.c_size = MyWorld.CHUNKSZ;
        msg.is_pos = FlexiGameController.SP.get_player_spawn_pos();
        msg.is_cstm_multi = FmStatSharp.is_custom_multi;
        msg.m_offset = FlexiMoveUtil.offset;
        msg.world_type = FmStatSharp.world_type;
        msg.bg_hour = FlexiBackgroundManager.SP.get_hour();
        msg.fm_file_name = FmStatManager.current_fm_file_path;
        conn.Send(200, msg);
        FlexiMissionManager.SP.send_current_mission(conn);
        FlexiScoreManager.SP.send_team_score();
        if (FlexiGameMode.is_pvp_mode() && !FlexiGameController.SP.is_pvp_countdown_started)
        {
            FlexiMineController.SP.refresh_pvp_players_count();
        }
        return;
    }

    /// <summary>
    /// Sent once the client has received every required chunk, so the server can mark this player
    /// synced.
    /// </summary>
    public void send_map_sync_completed()
    {
        FlexiRemoteMsg.MapSyncCompletedMsg msg;
        msg = new FlexiRemoteMsg.MapSyncCompletedMsg();
        msg.networkPlayer = FlexiNetworkManager.get_default_owner();
        FlexiNetworkManager.SP.client.Send(245, msg);
        return;
    }

    /// <summary>
    /// Server handler for message 236. Answers with the block object's size, offset and compressed
    /// blocks on channel 2.
    /// </summary>
    private void send_reply_block_obj(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.RequestBlockObjMsg msg;
        ChunkMaker maker;
        FlexiRemoteMsg.ReplyBlockObjMsg reply_msg;
        msg = netMsg.ReadMessage<FlexiRemoteMsg.RequestBlockObjMsg>();
        maker = NetworkServer.objects[msg.netId].gameObject.GetComponent<ChunkMaker>();
        reply_msg = new FlexiRemoteMsg.ReplyBlockObjMsg();
        reply_msg.netId = msg.netId;
        reply_msg.size = maker.chunk.size;
        reply_msg.offset_pos = maker.offset_pos;
        reply_msg.blocks = CLZF2.Compress(FlexiNbt.short_to_byte_array(maker.chunk.blocks));
        netMsg.conn.SendByChannel(237, reply_msg, 2);
        return;
    }

    /// <summary>
    /// Client-side sender of message 236; the answer arrives in reply_block_obj.
    /// </summary>
    public void send_request_block_obj(NetworkInstanceId p_id)
    {
        FlexiRemoteMsg.RequestBlockObjMsg msg;
        msg = new FlexiRemoteMsg.RequestBlockObjMsg();
        msg.netId = p_id;
        FlexiNetworkManager.SP.client.Send(236, msg);
        return;
    }

    /// <summary>
    /// Client-side sender of message 201; the answer arrives in reply_chunk3.
    /// </summary>
    public void send_request_chunk(int p_fx, int p_fz, int p_chunk_x, int p_chunk_y, int p_chunk_z, bool p_default_map_exists)
    {
        FlexiRemoteMsg.RequestChunkMsg msg;
        msg = new FlexiRemoteMsg.RequestChunkMsg();
        msg.fx = p_fx;
        msg.fz = p_fz;
        msg.chunk_x = p_chunk_x;
        msg.chunk_y = p_chunk_y;
        msg.chunk_z = p_chunk_z;
        msg.default_map_exists = p_default_map_exists;
        FlexiNetworkManager.SP.client.Send(201, msg);
        return;
    }

    /// <summary>
    /// Client handler for message 200. The dimensions must be set before insert_flds, which builds
    /// the field array from them.
    /// </summary>
    public void set_map_basic_info(NetworkMessage netMsg)
    {
        FlexiRemoteMsg.MapBasicInfoMsg msg;
        Debug.Log("set_map_basic_info");
        msg = netMsg.ReadMessage<FlexiRemoteMsg.MapBasicInfoMsg>();
        MyWorld.FLDMAX = msg.fld_max;
        MyWorld.CHUNKMAX = msg.c_max;
        MyWorld.CHUNKVMAX = msg.v_max;
        MyWorld.CHUNKSZ = msg.c_size;
        // Fog is off for a single-field world and on otherwise.
        if (msg.fld_max == 1)
        {
            RenderSettings.fog = false;
        }
        else
        {
            RenderSettings.fog = true;
        }
        MyWorld.insert_flds();
        Debug.Log("Chunk length : " + MyWorld.flds[0, 0].chunks.Length.ToString());
        Debug.Log("Chunk max : " + MyWorld.CHUNKMAX.ToString());
        Debug.Log("Chunk vmax : " + MyWorld.CHUNKVMAX.ToString());
        Debug.Log("Chunk size : " + MyWorld.CHUNKSZ.ToString());
        FmStatSharp.world_type = msg.world_type;
        // On Android the map file may first need copying out of streaming assets, so the
        // default-map check waits for that coroutine.
        if (Application.platform == RuntimePlatform.Android)
        {
            base.StartCoroutine(this.load_streaming_map_file(msg.fm_file_name));
        }
        else
        {
            this.check_default_map_exists(msg.fm_file_name);
        }
        if (FmStatSharp.world_type == 1)
        {
            // World type 1 clients wait for every chunk of one field, CHUNKMAX * CHUNKVMAX *
            // CHUNKMAX, before reporting sync.
            this.required_sync_chunk = (MyWorld.CHUNKMAX * MyWorld.CHUNKVMAX) * MyWorld.CHUNKMAX;
            flexi_game_ui_cs.SP.show_map_loading_message();
        }
        FlexiGameController.SP.init_start_pos = msg.is_pos;
        vp_FPSPlayer.SP.gameObject.transform.position = FlexiGameController.SP.init_start_pos;
        FmStatSharp.is_custom_multi = msg.is_cstm_multi;
        FlexiMoveUtil.SetMoveRange(msg.m_offset, ((MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX) - 1);
        FlexiBackgroundManager.SP.set_hour(msg.bg_hour);
        FlexiMineController.SP.send_tell_our_name();
        return;
    }

    /// <summary>
    /// Only world type 1 uses a local default map. It loads into field (0, 0), which is marked
    /// loaded and due for update. For other world types the flag is cleared. Both paths end by
    /// setting is_basic_info_done, which releases update_chunks on the client.
    /// </summary>
    private void check_default_map_exists(string p_map_file_name)
    {
        FlexiMineLevel level;
        this.default_map_exists = GameStage.stage_file_exists(p_map_file_name);
        if (this.default_map_exists)
        {
            if (FmStatSharp.world_type == 1)
            {
                level = FlexiNbt.load_map2(FlexiDataManager.get_file_name(p_map_file_name, "stream"));
                MyWorld.flds[0, 0].allocate_blocks();
                MyWorld.flds[0, 0].blocks = level.blocks;
                MyWorld.flds[0, 0].loaded = true;
                MyWorld.flds[0, 0].need_update = true;
                MyWorld.flds[0, 0].insert_chunks();
            }
            else
            {
                this.default_map_exists = false;
            }
        }
        this.is_basic_info_done = true;
    }

    private IEnumerator load_streaming_map_file(string p_file_name)
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, p_file_name);
        string persis_filePath = Path.Combine(Application.persistentDataPath, p_file_name);
        Debug.Log("load_streaming_map_file");
        if (GameParams.is_def_map_file(p_file_name) && filePath.Contains("://") && is_inside_folder(Application.persistentDataPath, persis_filePath))
        {
            Debug.Log("copy file : " + filePath);
            WWW www = new WWW(filePath);
            // Suspends the coroutine until the download finishes; the bytes then overwrite any
            // existing copy.
            yield return www;
            File.WriteAllBytes(persis_filePath, www.bytes);
            www.Dispose();
        }
        this.check_default_map_exists(p_file_name);
    }

    /// <summary>
    /// Both paths are resolved to full form, and the base gets exactly one trailing separator. That
    /// keeps "/data/app" from matching "/data/application/x". The comparison is ordinal.
    /// </summary>
    private static bool is_inside_folder(string p_base, string p_path)
    {
        string base_full = Path.GetFullPath(p_base).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(p_path).StartsWith(base_full, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// Called repeatedly. Each pass finds one chunk near the player that needs work, requests it
    /// from the server on clients, and builds its block, item and water meshes. A normal call does
    /// one pass; an immediate call runs up to _update_count passes.
    /// </summary>
    public static void update_chunks(bool is_imd)
    {
        if (MyWorld.flds == null)
        {
            return;
        }
        _player_fld = MyWorld.getFieldWithPos(vp_FPSPlayer.SP.gameObject.transform.position);
        if (_player_fld == null)
        {
            return;
        }
        // Chunk update calls for nearby fields run before the client check, so they happen even
        // while a client is still waiting for map info.
        call_update_chunks();
        if (FlexiNetworkManager.is_client() && !SP.is_basic_info_done)
        {
            return;
        }
        upChk = null;
        int fx;
        int fz;
        for (int count = 0; count < _update_count; count++)
        {
            // Fields are visited in rings of growing distance (|dx| + |dz|), so the nearest field
            // with a pending chunk wins. Unloaded fields met on the way start loading from disk.
            for (int dist = 0; dist <= _upd_range * 2; dist++)
            {
                for (fx = Mathf.Max(_player_fld.x - _upd_range, 0); fx < Mathf.Min(_player_fld.x + _upd_range, MyWorld.FLDMAX); fx++)
                {
                    for (fz = Mathf.Max(_player_fld.z - _upd_range, 0); fz < Mathf.Min(_player_fld.z + _upd_range, MyWorld.FLDMAX); fz++)
                    {
                        if (Mathf.Abs(fx - _player_fld.x) + Mathf.Abs(fz - _player_fld.z) != dist)
                        {
                            continue;
                        }
                        // In world type 2, off-client fields within distance 1 rescan on every
                        // third frame, spread by (fx + fz) mod 3. On frame 301 only fields whose
                        // coordinate sum leaves remainder 1 scan.
                        if (FmStatSharp.world_type == 2 && !FlexiNetworkManager.is_client() && dist <= 1 && Time.frameCount % 3 == (fx + fz) % 3)
                        {
                            MyWorld.flds[fx, fz].scan_chunks();
                        }
                        if (!MyWorld.flds[fx, fz].loaded && !MyWorld.flds[fx, fz].is_loading)
                        {
                            Debug.Log("Disk load start : " + fx + "/" + fz);
                            MyWorld.flds[fx, fz].load_fld(true);
                        }
                        // A field whose search finds nothing has need_update cleared so later
                        // passes skip it.
                        if (MyWorld.flds[fx, fz].loaded && MyWorld.flds[fx, fz].need_update)
                        {
                            upChk = MyWorld.flds[fx, fz].findUpdatedChunk();
                            if (upChk == null)
                            {
                                MyWorld.flds[fx, fz].need_update = false;
                            }
                        }
                        if (upChk != null)
                        {
                            break;
                        }
                    }
                    if (upChk != null)
                    {
                        break;
                    }
                }
                if (upChk != null)
                {
                    break;
                }
            }
            // A client scans every field, unloads at most one loaded field that is out of range
            // per pass, and falls back to any field with pending work if the nearby search found
            // none.
            bool unloaded = false;
            for (fx = 0; fx < MyWorld.FLDMAX; fx++)
            {
                for (fz = 0; fz < MyWorld.FLDMAX; fz++)
                {
                    if (!unloaded && !FlexiNetworkManager.is_server() && MyWorld.flds[fx, fz].loaded && is_destroy_range_fld(fx, fz, vp_FPSPlayer.SP.gameObject.transform.position))
                    {
                        Debug.Log("unload start : " + fx + "/" + fz);
                        MyWorld.flds[fx, fz].unload_fld(false);
                        unloaded = true;
                    }
                    if (upChk == null && MyWorld.flds[fx, fz].loaded && MyWorld.flds[fx, fz].need_update)
                    {
                        upChk = MyWorld.flds[fx, fz].findUpdatedChunk();
                        if (upChk == null)
                        {
                            MyWorld.flds[fx, fz].need_update = false;
                        }
                    }
                }
            }
            if (upChk == null)
            {
                break;
            }
            // Client chunks move through network states. State 0 sends a request, sets state 1 and
            // goes on to the next pass. State 1 waits, so the call ends. State 3 resets to 0 and
            // ends the call. Only state 2, set by reply_chunk3, goes on to mesh building.
            if (FlexiNetworkManager.is_client() && !upChk.fld_copied)
            {
                if (upChk.network_stats == 0)
                {
                    SP.send_request_chunk(upChk.f_x, upChk.f_z, upChk.chx, upChk.chy, upChk.chz, SP.default_map_exists);
                    upChk.network_stats = 1;
                    continue;
                }
                if (upChk.network_stats != 2)
                {
                    if (upChk.network_stats == 3)
                    {
                        upChk.network_stats = 0;
                    }
                    return;
                }
            }
            bool blocks_updated = false;
            GameObject part_obj;
            if (upChk.needBlockUpdate)
            {
                if (upChk.block_maker == null)
                {
                    // The world position is chunk index * CHUNKSZ plus field index * field width.
                    // With chx 2, f_x 1, CHUNKMAX 4 and CHUNKSZ 16, x is 32 + 64 = 96.
                    part_obj = Object.Instantiate<GameObject>(SP.i_prefabMultiCube, new Vector3((upChk.chx * MyWorld.CHUNKSZ) + (upChk.f_x * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ)), upChk.chy * MyWorld.CHUNKSZ, (upChk.chz * MyWorld.CHUNKSZ) + (upChk.f_z * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ))), Quaternion.identity);
                    part_obj.name = "chunk_" + (upChk.chx + (upChk.f_x * MyWorld.CHUNKMAX)) + "_" + upChk.chy + "_" + (upChk.chz + (upChk.f_z * MyWorld.CHUNKMAX));
                    upChk.SetBlockObj(part_obj);
                }
                // getBothBox refills the shared MyWorld.work_blocks buffer, so each fill must come
                // right before the SetField that reads it.
                MyWorld.getBothBox(upChk, upChk.chx * MyWorld.CHUNKSZ, upChk.chy * MyWorld.CHUNKSZ, upChk.chz * MyWorld.CHUNKSZ, (upChk.chx + 1) * MyWorld.CHUNKSZ, (upChk.chy + 1) * MyWorld.CHUNKSZ, (upChk.chz + 1) * MyWorld.CHUNKSZ);
                upChk.block_maker.chunk = upChk;
                upChk.block_maker.SetField(MyWorld.work_blocks, MyWorld.CHUNKSZ);
                upChk.block_maker.objmode = 0;
                upChk.needBlockUpdate = false;
                blocks_updated = true;
            }
            // Item meshes exist only in world type 2; in other worlds the flag is just cleared.
            if (upChk.needItemUpdate)
            {
                if (FmStatSharp.world_type == 2)
                {
                    if (upChk.item_maker == null)
                    {
                        part_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.block_prefabs[1], new Vector3((upChk.chx * MyWorld.CHUNKSZ) + (upChk.f_x * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ)), upChk.chy * MyWorld.CHUNKSZ, (upChk.chz * MyWorld.CHUNKSZ) + (upChk.f_z * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ))), Quaternion.identity);
                        part_obj.name = "obj_" + (upChk.chx + (upChk.f_x * MyWorld.CHUNKMAX)) + "_" + upChk.chy + "_" + (upChk.chz + (upChk.f_z * MyWorld.CHUNKMAX));
                        upChk.SetItemObj(part_obj);
                    }
                    MyWorld.getBothBox(upChk, upChk.chx * MyWorld.CHUNKSZ, upChk.chy * MyWorld.CHUNKSZ, upChk.chz * MyWorld.CHUNKSZ, (upChk.chx + 1) * MyWorld.CHUNKSZ, (upChk.chy + 1) * MyWorld.CHUNKSZ, (upChk.chz + 1) * MyWorld.CHUNKSZ);
                    upChk.item_maker.chunk = upChk;
                    upChk.item_maker.SetField(MyWorld.work_blocks, MyWorld.CHUNKSZ);
                    upChk.item_maker.objmode = 1;
                }
                upChk.needItemUpdate = false;
            }
            // If the block mesh was rebuilt in this pass, the water mesh waits for a later pass
            // unless the call is immediate, which spreads the work over calls.
            if (upChk.needWaterUpdate)
            {
                if (!blocks_updated || is_imd)
                {
                    if (FmStatSharp.world_type == 2)
                    {
                        if (upChk.water_maker == null)
                        {
                            part_obj = Object.Instantiate<GameObject>(flexi_prefab_manager.SP.block_prefabs[2], new Vector3((upChk.chx * MyWorld.CHUNKSZ) + (upChk.f_x * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ)), upChk.chy * MyWorld.CHUNKSZ, (upChk.chz * MyWorld.CHUNKSZ) + (upChk.f_z * (MyWorld.CHUNKMAX * MyWorld.CHUNKSZ))), Quaternion.identity);
                            part_obj.name = "water_" + (upChk.chx + (upChk.f_x * MyWorld.CHUNKMAX)) + "_" + upChk.chy + "_" + (upChk.chz + (upChk.f_z * MyWorld.CHUNKMAX));
                            upChk.SetWaterObj(part_obj);
                        }
                        MyWorld.getBothBox(upChk, upChk.chx * MyWorld.CHUNKSZ, upChk.chy * MyWorld.CHUNKSZ, upChk.chz * MyWorld.CHUNKSZ, (upChk.chx + 1) * MyWorld.CHUNKSZ, (upChk.chy + 1) * MyWorld.CHUNKSZ, (upChk.chz + 1) * MyWorld.CHUNKSZ);
                        upChk.water_maker.chunk = upChk;
                        upChk.water_maker.SetField(MyWorld.work_blocks, MyWorld.CHUNKSZ);
                        upChk.water_maker.objmode = 2;
                    }
                    upChk.needWaterUpdate = false;
                }
            }
            // A chunk with no pending work drops to update priority 3.
            if (!upChk.need_update())
            {
                upChk.update_priority = 3;
            }
            if (!is_imd)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Visits the fields in the same window and ring order as update_chunks, nearest first, and
    /// asks each to update its chunks.
    /// </summary>
    private static void call_update_chunks()
    {
        for (int dist = 0; dist <= _upd_range * 2; dist++)
        {
            for (int fx = Mathf.Max(_player_fld.x - _upd_range, 0); fx < Mathf.Min(_player_fld.x + _upd_range, MyWorld.FLDMAX); fx++)
            {
                for (int fz = Mathf.Max(_player_fld.z - _upd_range, 0); fz < Mathf.Min(_player_fld.z + _upd_range, MyWorld.FLDMAX); fz++)
                {
                    if (Mathf.Abs(fx - _player_fld.x) + Mathf.Abs(fz - _player_fld.z) != dist)
                    {
                        continue;
                    }
                    MyWorld.flds[fx, fz].call_update_chunk();
                }
            }
        }
    }
}
