/*
 * Drives a networked projectile from spawn to explosion. Start fixes the tag and layer through
 * set_collider, then sets the weapon id, radius and launch impulse for the projectile's type.
 * Update counts elapsed time and calls exp_effect once timeOut passes, and RPG and grenade
 * launcher shots also explode on contact. exp_effect plays the visual and applies area damage only
 * for shots not tagged other_shot. It then removes the object directly, through the server's
 * RpcExpEffect, or by relaying the netId from a client.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FlexiRocket : NetworkBehaviour {

    public Type type;

    public float timeOut = 5;

    public float Radius = 7;
    private float Force = 2000;
    private float UpForce = 1000;
    [SyncVar]
    public float Damage = 10;
    private float CameraShake = 1;
    private string DamageMethodName = "Damage";

    public bool is_enemy_bullet = false;

    public float impulseForce = 100f;

    [SyncVar]
    private int weapon_id;
    [SyncVar]
    public int owner;
    [SyncVar]
    public int team_id;

    public enum Type{
        RPG,
        Grenade,
        GrenadeLauncher,
        Fire,
        Mine,
    }


    /// <summary>
    /// Set at the end of exp_effect. Update, OnCollisionEnter and RpcExpEffect all check it, so
    /// each copy explodes at most once.
    /// </summary>
    private bool is_dead = false;
    private float passed_time;
    /// <summary>
    /// set_collider runs first so the tag is fixed before any collision or timeout reads it. An RPG,
    /// grenade launcher or grenade keeps a weapon_id set earlier and only falls back when it is
    /// zero. Radius here replaces the inspector value.
    /// </summary>
    void Start () {

        set_collider ();

        passed_time = 0;
        if (type == Type.RPG) {
            if (weapon_id == 0) {
                weapon_id = 105;
            }
            Radius = 8;
            this.GetComponent<Rigidbody> ().AddForce (this.transform.forward * impulseForce, ForceMode.Impulse);
        } else if (type == Type.GrenadeLauncher) {
            if (weapon_id == 0) {
                weapon_id = 109;
            }
            Radius = 6;
            this.GetComponent<Rigidbody> ().AddForce (this.transform.forward * impulseForce, ForceMode.Impulse);
        } else if (type == Type.Grenade) {
            if (weapon_id == 0) {
                weapon_id = 106;
            }
            Radius = 5;
        } else if (type == Type.Mine) {
            if (!is_enemy_bullet) {
                Damage = 300;
            }
            Radius = 5;
        }

        if (is_enemy_bullet) {
            FlexiDetectionRadar.show_signal (transform.position);
        }

    }

    void Update () {
        passed_time += Time.deltaTime;

        // set_collider puts shots from another owner on layer 29; a mine on that layer moves to
        // layer 21 once it has existed for one second.
        if((type == Type.Mine)){
            if(gameObject.layer == 29){
                if(passed_time >= 1){
                    gameObject.layer = 21;
                }
            }
        }

        if(passed_time > timeOut && !is_dead){
            exp_effect ();
            return;
        }
    }

    /// <summary>
    /// set_collider compares owner during Start, so this has to run before Start for the tag and
    /// layer to reflect it.
    /// </summary>
    public void set_info(int p_np, int p_weapon_id, float p_damage,int p_team_id){
        owner = p_np;
        Damage = p_damage;
        weapon_id = p_weapon_id;
        team_id = p_team_id;
    }

    public void set_collider(){
        if (is_enemy_bullet) {
            return;
        }

        if (FlexiNetworkManager.is_local_game ()) {
            gameObject.tag = "Untagged";
            gameObject.layer = 14;
        } else {
            // Online, only the local owner's copy stays Untagged. Other copies get other_shot,
            // which keeps them from dealing damage or exploding on contact.
            if (owner != FlexiNetworkManager.get_default_owner ()) {
                gameObject.tag = "other_shot";
                gameObject.layer = 29;
            } else {
                gameObject.tag = "Untagged";
                gameObject.layer = 14;
            }
        }
    }

    public void set_damage(float p_damage){
        Damage = p_damage;
    }
    public void set_weapon_id(int p_weapon_id){
        weapon_id = p_weapon_id;
    }

    void OnCollisionEnter(Collision collision){
        // Only these two types explode on impact; the others go off only when timeOut runs out.
        if( (type == Type.RPG) || (type == Type.GrenadeLauncher)){
            if (gameObject.tag != "other_shot" && !is_dead) {
                exp_effect ();
                return;
            }
        }
    }


    private void exec_exp_effect(){
        RpcExpEffect (transform.position);
        Object.Destroy (this.gameObject);
    }

    [ClientRpc]
    private void RpcExpEffect(Vector3 p_pos){
        if (HandOff(nameof(RpcExpEffect), p_pos)) return;
        // A copy that already exploded through its own timeout or collision skips the replayed
        // effect.
        if (is_dead) {
            return;
        }
        FlexiExplosion.play_exp_effect (p_pos);
        Object.Destroy (gameObject);
        return;
    }

    private void exp_effect(){

        // The visual plays on every copy. other_shot copies then only set is_dead and are not
        // destroyed here.
        FlexiExplosion.play_exp_effect (transform.position);

        try {
            if (gameObject.tag != "other_shot") {
                FlexiExplosion.calc_exp_effect (weapon_id, Damage, transform.position, Radius, owner, team_id);

                if (!FlexiNetworkManager.is_local_game ()) {
                    if (FlexiNetworkManager.is_server ()) {
                        exec_exp_effect ();
                    } else {
                        // Instead of calling the RPC, a client passes this shot's netId to the
                        // local player's component and destroys its own copy.
                        vp_FPSPlayer.SP.self_mesh_comp.RelayRocketExp (this.netId);
                        Object.Destroy (this.gameObject);
                    }
                } else {
                    Object.Destroy (this.gameObject);
                }
            }
        } catch {
        }
        is_dead = true;
        return;
    }
}
