/*
 * A networked projectile that flies forward on an impulse, deals damage on its first collision,
 * and removes itself after a hit or after timeOut seconds. Start sets its tag and layer, records
 * the launch point and pushes the rigidbody. OnCollisionEnter picks the target by layer or tag,
 * sends it a BulletMes, may attach a burning effect, and always ends in destroy_enemy_fire.
 * damage, weapon_id, owner and team_id are synced through the Network properties, whose dirty bits
 * 1, 2, 4 and 8 drive OnSerialize and OnDeserialize.
 */
using UnityEngine;
using UnityEngine.Networking;                // multiplay

public class EnemyFire : NetworkBehaviour
{
    public float timeOut = 5.0f;

    [SyncVar]   // multiplay
    public float damage = 2.0f;               // damage
    public float impulseForce = 100.0f;

    [SyncVar]
    public int owner = -2;
    [SyncVar]
    private int weapon_id;
    [SyncVar]
    private int team_id = -1;

    /// <summary>
    /// Not serialized, so code must set it after instantiation and before Start; both set_collider
    /// and the radar signal read it there.
    /// </summary>
    [System.NonSerialized]
    public bool is_enemy_bullet = false;      // from turret

    private float passed_time;

    public GameObject prefab_fire_burning;

    /// <summary>
    /// Launch position, sent as the shot's origin in every BulletMes.
    /// </summary>
    private Vector3 s_pos;

    // Use this for initialization
    void Start()
    {
        set_collider();

        s_pos = transform.position;
        passed_time = 0;
        GetComponent<Rigidbody>().AddForce(transform.forward * impulseForce, ForceMode.Impulse);

        if(is_enemy_bullet)
        {
            FlexiDetectionRadar.show_signal(transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        passed_time += Time.deltaTime;

        if (passed_time > timeOut)
        {
            destroy_enemy_fire();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        bool burning_on = false;
        if (collision.gameObject.layer == 8)      // player
        {
            burning_on = true;
            // The player is hit at the projectile's current position, while enemies below get the
            // exact contact point.
            BulletMes mes = BulletMes.create_mes(owner, 116, damage, transform.position, team_id, s_pos);
            collision.gameObject.SendMessage("Damage", mes, SendMessageOptions.DontRequireReceiver);
        }
        else if (collision.gameObject.tag == "satellite")
        {
            // Satellites take damage only from projectiles on layer 17 and never start a burn.
            if (this.gameObject.layer == 17)
            {
                Vector3 hit_pos = collision.contacts[0].point;
                BulletMes mes = BulletMes.create_mes(owner, 116, damage, hit_pos, team_id, s_pos);
                collision.gameObject.SendMessage("Damage", mes, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (collision.gameObject.layer == 16 || collision.gameObject.layer == 25 || collision.gameObject.tag == "Box")    // zombie / other enemy and destructive object
        {
            // An object tagged "Box" on another layer passes both checks, so it gets no damage or
            // burn, but the projectile is still destroyed.
            if (collision.gameObject.layer == 16 || collision.gameObject.layer == 25)     // zombie / other enemy  and not destructive object
            {
                burning_on = true;
            }
            if (collision.gameObject.layer == 25 || collision.gameObject.layer == 16)     // zombie also hit..
            {
                Vector3 hit_pos = collision.contacts[0].point;
                BulletMes mes = BulletMes.create_mes(owner, 116, damage, hit_pos, team_id, s_pos);
                collision.gameObject.SendMessage("Damage", mes, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (burning_on && prefab_fire_burning != null)
        {
            // The effect spawns one unit above the target's pivot and is parented to it so it
            // moves with the target; it deals half this projectile's damage.
            GameObject fire_obj = GameObject.Instantiate(prefab_fire_burning, collision.gameObject.transform.position + new Vector3(0f, 1.0f, 0f), Quaternion.identity);
            fire_obj.transform.parent = collision.gameObject.transform;
            FireBurning fb_comp = fire_obj.GetComponent<FireBurning>();
            fb_comp.set_info(116, owner, damage / 2.0f, team_id);

            // NETWORK , burning_on = true
            if (!FlexiNetworkManager.is_local_game())
            {
                collision.gameObject.SendMessage("just_burn", SendMessageOptions.DontRequireReceiver);
            }
        }

        destroy_enemy_fire();
    }

    void destroy_enemy_fire()
    {
        Vector3 hit_pos = this.transform.position;
        // Local games and layer-17 projectiles create the impact effect directly from
        // effect_prefabs[8]. Other networked shots request effect 8 through FlexiObjectSpawn.
        if (FlexiNetworkManager.is_local_game() || gameObject.layer == 17)
        {
            GameObject decal_obj = GameObject.Instantiate(flexi_prefab_manager.SP.effect_prefabs[8], hit_pos, Quaternion.identity);
        }
        else
        {
            FlexiObjectSpawn.SP.common_effect(8, hit_pos, Quaternion.identity);
        }
        Destroy(this.gameObject);
    }

    public void set_collider()
    {
        if (is_enemy_bullet) return;

        // local from turret, dont change anything
        if (!FlexiNetworkManager.is_local_game() &&						 // multiplay
             FlexiNetworkManager.get_default_owner() != owner)           // not owner
        {
            // In multiplayer, a shot owned by another player becomes "other_shot" on layer 29. A
            // shot owned locally, or any shot in a local game, is untagged on layer 14. owner is
            // read here, so set_info must run before Start.
            gameObject.tag = "other_shot";
            gameObject.layer = 29;
        }
        else
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 14;
        }
    }

    // Interface for Call
    public void set_damage(float p_damage)
    {
        Networkdamage = p_damage;
    }

    /// <summary>
    /// Assigning through the Network properties instead of the fields marks each value dirty, so it
    /// is serialized.
    /// </summary>
    public void set_info(int p_owner, int p_weapon_id, float p_damage, int p_team_id)
    {
        Networkowner = p_owner;
        Networkweapon_id = p_weapon_id;
        Networkdamage = p_damage;
        Networkteam_id = p_team_id;
    }

    private void UNetVersion()
    {
    }


    public float Networkdamage
    {
        get
        {
            return damage;
        }
        [param: System.Runtime.InteropServices.In]
        set
        {
            // SetSyncVar stores the value and sets this field's dirty bit. damage uses 1,
            // weapon_id 2, owner 4 and team_id 8, the same masks OnSerialize and OnDeserialize
            // test.
            SetSyncVar(value, ref damage, 1u);
        }
    }

    public int Networkweapon_id
    {
        get
        {
            return weapon_id;
        }
        [param: System.Runtime.InteropServices.In]
        set
        {
            SetSyncVar(value, ref weapon_id, 2u);
        }
    }

    public int Networkowner
    {
        get
        {
            return owner;
        }
        [param: System.Runtime.InteropServices.In]
        set
        {
            SetSyncVar(value, ref owner, 4u);
        }
    }

    public int Networkteam_id
    {
        get
        {
            return team_id;
        }
        [param: System.Runtime.InteropServices.In]
        set
        {
            SetSyncVar(value, ref team_id, 8u);
        }
    }


    /// <summary>
    /// With forceAll, all four fields are written in a fixed order with no mask. Otherwise the
    /// dirty mask is written once, just before the first dirty field, and then each dirty field
    /// follows in bit order. For example, a change to owner and team_id writes mask 12, then owner,
    /// then team_id.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        if (forceAll)
        {
            writer.Write(damage);
            writer.WritePackedUInt32((uint)weapon_id);
            // Negative values survive the round trip: owner -2 is written as the uint 4294967294,
            // and the unchecked cast back to int gives -2.
            writer.WritePackedUInt32((uint)owner);
            writer.WritePackedUInt32((uint)team_id);
            return true;
        }
        bool flag = false;
        if ((syncVarDirtyBits & 1u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.Write(damage);
        }
        if ((syncVarDirtyBits & 2u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)weapon_id);
        }
        if ((syncVarDirtyBits & 4u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)owner);
        }
        if ((syncVarDirtyBits & 8u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)team_id);
        }
        // When nothing is dirty, the zero mask is still written so the reader always finds one,
        // and false reports no change.
        if (!flag)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        return flag;
    }
    /// <summary>
    /// Reads must mirror OnSerialize: initialState expects all four fields with no mask; otherwise
    /// a leading mask decides which fields follow, in the same bit order.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            damage = reader.ReadSingle();
            weapon_id = ( int)reader.ReadPackedUInt32();
            owner = ( int)reader.ReadPackedUInt32();
            team_id = ( int)reader.ReadPackedUInt32();
            return;
        }
        int num = ( int)reader.ReadPackedUInt32();
        if ((num & 1) != 0)
        {
            damage = reader.ReadSingle();
        }
        if ((num & 2) != 0)
        {
            weapon_id = ( int)reader.ReadPackedUInt32();
        }
        if ((num & 4) != 0)
        {
            owner = ( int)reader.ReadPackedUInt32();
        }
        if ((num & 8) != 0)
        {
            team_id = ( int)reader.ReadPackedUInt32();
        }
    }
}
