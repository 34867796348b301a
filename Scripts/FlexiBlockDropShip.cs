/*
 * Flies a physics-driven drop ship through a loop of waypoints on the host and periodically spawns
 * zombies at tagged child points while the player is near. When its health runs out, it becomes a
 * falling, exploding wreck. Start builds a square of points around the ship and begins the first
 * leg; each Update then eases the ship along the current leg with a cosine curve. When the list
 * runs out, a new square centred above the player replaces it. attach_target_comp must run before
 * vehicle_damage, which uses target_comp; clients return early from Update.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FlexiBlockDropShip : MonoBehaviour
{
    public int level = 1;
    public float hp = 500f;
    public float max_hp = 500f;
    /// <summary>
    /// Seconds the wreck lasts after death; Update counts it down, then destroys the ship and its
    /// collider object.
    /// </summary>
    private float dead_fade_time = 7f;
    /// <summary>
    /// Seconds between the explosion bursts shown while the wreck is fading.
    /// </summary>
    private float dead_exp_interval = 0.5f;

    Rigidbody m_rigidbody;

    public float speed = 5f;
    public GameObject target_mesh_collider_obj;
    public FlexiNetworkBlockObj net_block_comp;

    private Target target_comp;

    public int zombie_type = 0;
    public bool is_dead = false;
    private float last_dead_exp_time;

    int MOVE_MODE_AROUND = 1;
    int MOVE_MODE_STOP = 2;
    int move_mode;
    int current_waypoint_index = 0;
    bool is_stop;
    public List<FlexiWayPoint> waypoints;
    public Transform[] enemy_spawn_points;
    public Vector3 start_marker_pos;
    public Vector3 end_marker_pos;
    public Quaternion start_marker_rot;
    public Quaternion end_marker_rot;

    /// <summary>
    /// State for the current leg: startTime is when it began, journeyLength is its distance, and
    /// fracJourney is the eased progress from 0 to 1.
    /// </summary>
    float startTime;
    float journeyLength;
    float distCovered;
    float fracJourney;

    public bool can_zombie_spawn = true;
    float last_zombie_spawn_time;
    /// <summary>
    /// last_zombie_spawn_time starts at 0, so the first wave comes once Time.time reaches 25
    /// seconds and the other checks pass.
    /// </summary>
    float zombie_spawn_interval = 25f;
    float spawn_enabled_distance = 60f;


    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        // The square has radius 30 around the starting position, and index 0 is the ship's own
        // pose, so the first leg starts exactly where the ship stands.
        set_around_waypoints(transform.position, 30f);
        current_waypoint_index = 0;
        move_mode = MOVE_MODE_AROUND;
        goto_next_waypoint();
        // Captures the child transforms once; effects parented to the ship later are not included.
        cache_enemy_spawn_points();

    }

    void Update()
    {
        if (FlexiNetworkManager.is_client())
        {
            return;
        }


        if (is_dead)
        {
            dead_fade_time -= Time.deltaTime;
            if (dead_fade_time <= 0)
            {
                Destroy(target_mesh_collider_obj);
                Destroy(gameObject);
            }
            else if(Time.time - last_dead_exp_time >= dead_exp_interval)
            {
                last_dead_exp_time = Time.time;

                // A random offset of up to ±4 on each axis makes the 2000-unit upward push
                // off-centre, so the wreck tumbles.
                Vector3 r_pos = new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 4f), Random.Range(-4f, 4f));
                m_rigidbody.AddForceAtPosition(Vector3.up * 2000.0f, transform.position + r_pos);

                //explosion effect
                FlexiObjectSpawn.SP.common_effect(0, transform.position + r_pos, Quaternion.identity);
                FlexiExplosion.calc_exp_effect(0, 30.0f, transform.position + r_pos, 8.0f, -2, -2);

            }
            return;
        }


        manage_move_a_to_b();

        manage_zombie_spawn();
    }

    public void set_around_waypoints(Vector3 p_pos, float p_radius)
    {
        if (waypoints == null)
        {
            waypoints = new List<FlexiWayPoint>();
        }
        else
        {
            waypoints.Clear();
        }

        // Waypoint 0 holds the ship's current pose, so each rebuilt loop starts its first leg
        // without a jump.
        waypoints.Add(new FlexiWayPoint(transform.position, transform.rotation));

        waypoints.Add(new FlexiWayPoint(p_pos + new Vector3(p_radius, 0, 0), Quaternion.Euler(0, 0, 0)));
        waypoints.Add(new FlexiWayPoint(p_pos + new Vector3(0, 0, p_radius), Quaternion.Euler(0, -90, 0)));
        waypoints.Add(new FlexiWayPoint(p_pos + new Vector3(-p_radius, 0, 0), Quaternion.Euler(0, 180, 0)));
        waypoints.Add(new FlexiWayPoint(p_pos + new Vector3(0, 0, -p_radius), Quaternion.Euler(0, 90, 0)));
    }

    public static Vector3 get_spawn_center_pos()
    {
        Vector3 result;
        Vector3 p_pos = vp_FPSPlayer.SP.gameObject.transform.position;
        // x and z follow the player, while the height is fixed at 5 below MyWorld.CHUNKSZ times
        // MyWorld.CHUNKVMAX.
        result = new Vector3(p_pos.x,(MyWorld.CHUNKSZ* MyWorld.CHUNKVMAX) - 5f, vp_FPSPlayer.SP.gameObject.transform.position.z);
        return result;
    }

    //----------------------------------------------
    // MoveMode
    //----------------------------------------------
    void goto_next_waypoint()
    {
        // This call may rebuild waypoints and reset current_waypoint_index to 0, so the lookups
        // below read the new list.
        int next_index = get_next_waypoint_index(current_waypoint_index);

        if(next_index == 0 && move_mode == MOVE_MODE_STOP)
        {
            is_stop = true;
            return;
        }

        start_move_a_to_b(waypoints[current_waypoint_index], waypoints[next_index]);
        current_waypoint_index = next_index;
    }

    int get_next_waypoint_index(int p_index)
    {
        // Example: with 5 waypoints, advancing from index 4 gives 5, which triggers a new
        // radius-20 square over the player, a reset to index 0 and a return of 1.
        p_index++;
        if(p_index >= waypoints.Count)
        {
            set_around_waypoints(get_spawn_center_pos(), 20f);
            current_waypoint_index = 0;
            return 1;
        }
        return p_index;
    }

    void start_move_a_to_b(FlexiWayPoint p_point_a, FlexiWayPoint p_point_b)
    {
        start_move_a_to_b(p_point_a.position, p_point_a.rotation, p_point_b.position, p_point_b.rotation);
    }

    void start_move_a_to_b(Vector3 p_pos_a, Quaternion p_rot_a, Vector3 p_pos_b, Quaternion p_rot_b)
    {
        start_marker_pos = p_pos_a;
        end_marker_pos = p_pos_b;
        start_marker_rot = p_rot_a;
        end_marker_rot = p_rot_b;
        startTime = Time.time;
        journeyLength = Vector3.Distance(start_marker_pos, end_marker_pos);
    }

    void manage_move_a_to_b()
    {
        if (!is_stop)
        {
            // Linear progress is elapsed time × speed ÷ leg length, then eased as (1 −
            // cos(π·f))/2. For a 30-unit leg at speed 5, 1.5 s gives f = 0.25, which eases to
            // about 0.146; 3 s gives 0.5, which stays 0.5.
            distCovered = (Time.time - startTime) * speed;
            fracJourney = distCovered / journeyLength;
            fracJourney = (1 - Mathf.Cos(Mathf.PI * fracJourney)) / 2;
        }     
        // While stopped, the last fraction is reapplied each frame, which holds the ship in place.
        transform.position = Vector3.Lerp(start_marker_pos, end_marker_pos, fracJourney);
        transform.rotation = Quaternion.Slerp(start_marker_rot, end_marker_rot, fracJourney);

        // An eased value of 0.997 is reached at a linear fraction of about 0.965, so the next leg
        // starts slightly before the exact endpoint.
        if(fracJourney > 0.997f && !is_stop)
        {
            goto_next_waypoint();
        }
    }

    //----------------------------------------------
    // Zombie Spawn
    //----------------------------------------------
    void manage_zombie_spawn()
    {
        if (!is_zombie_spawn())
        {
            return;
        }

        if ((Time.time - last_zombie_spawn_time) >= zombie_spawn_interval)
        {
            last_zombie_spawn_time = Time.time;
            spawn_enemies();
        }

    }

    bool is_zombie_spawn()
    {
        if (!can_zombie_spawn)
        {
            return false;
        }

        if (!FlexiObjectSpawn.SP.is_zombie_spawn())
        {
            return false;
        }

        // Only horizontal distance counts, so the ship's altitude does not block spawning.
        if(FlexiVectorUtil.xz_distance(transform.position, vp_FPSPlayer.SP.gameObject.transform.position) > spawn_enabled_distance)
        {
            return false;
        }
        return true;
    }

    void cache_enemy_spawn_points()
    {
        // Includes the ship's own transform and every descendant; spawn_enemies filters them by
        // tag.
        enemy_spawn_points = GetComponentsInChildren<Transform>();
    }

    void spawn_enemies()
    {
        foreach (Transform spawn_point in enemy_spawn_points)
        {
            // Each tagged point spawns one zombie one unit below it, plus effect prefab 7 parented
            // to the ship so it moves with it.
            if(spawn_point.gameObject.tag == "bobj_enemy_spawn")
            {
                int type = FlexiObjectSpawn.SP.get_spawn_zombie_index();
                FlexiObjectSpawn.SP.spawn_zombie(type, FlexiObjectSpawn.game_level, spawn_point.position + new Vector3(0, -1, 0));
                GameObject go = Instantiate(flexi_prefab_manager.SP.effect_prefabs[7], spawn_point.position, Quaternion.identity) as GameObject;
                go.transform.SetParent(transform);
            }
        }
    }

    //----------------------------------------------
    // Damage / Destroy
    //----------------------------------------------
    public void vehicle_damage(BulletMes p_bmes)
    {
        if (is_dead)
        {
            return;
        }

        // hp may go below zero; the same ratio feeds the on-screen target and the client sync.
        hp -= p_bmes.get_damage();
        target_comp.set_target_health(hp / max_hp);

        if (FlexiNetworkManager.is_server())
        {
            net_block_comp.RpcSyncHealth(hp / max_hp);
        }

        // The is_dead check at the top keeps the score from being awarded more than once.
        if (hp <= 0f)
        {
            FlexiScoreManager.SP.increment_destroy_point(p_bmes.owner, 1, p_bmes.weapon_id, zombie_type, level);
            vehicle_destroy();
        }
    }

    /// <summary>
    /// Frees all constraints, turns on gravity and sets the mass to 100, so the wreck falls while
    /// Update takes the death path.
    /// </summary>
    void vehicle_destroy()
    {
        is_dead = true;
        Rigidbody rb = GetComponent<Rigidbody>();

        rb.mass = 100.0f;
        rb.useGravity = true;
        rb.constraints = RigidbodyConstraints.None;
    }

    public void attach_target_comp(string p_name, string p_level_text)
    {
        // Adds a hostile Target to the collider object that shows health and level; vehicle_damage
        // depends on it.
        target_comp = target_mesh_collider_obj.AddComponent<Target>();
        target_comp.TargetName = p_name;
        target_comp.level_text = p_level_text;
        target_comp.show_health = true;
        target_comp.show_level = true;
        target_comp.Code = TargetCode.Hostile;
        target_comp.set_focus();
        target_comp.Redraw();
    }
}

/// <summary>
/// A position and rotation pair that a leg interpolates between.
/// </summary>
public struct FlexiWayPoint
{
    public Vector3 position;
    public Quaternion rotation;

    public FlexiWayPoint(Vector3 p_pos, Quaternion p_rot)
    {
        position = p_pos;
        rotation = p_rot;
    }
}
