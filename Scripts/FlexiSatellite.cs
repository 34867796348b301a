/*
 * A networked destructible target whose hp drops by one for each accepted hit. Damage filters hits
 * through FlexiDamageHandler, and exec_Damage applies them on the server or in a local game. The
 * server echoes each hit to clients with RpcDamage and the final destruction with RpcDestroyed,
 * and it ignores both RPCs itself. Update flashes the material red for half a second after a hit,
 * then tints it redder as hp falls.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FlexiSatellite : NetworkBehaviour {

    [SyncVar]
    public float hp = 45f;

    public GameObject exp_prefab;

    private float Radius = 7;
    private float Force = 2000;
    private float UpForce = 1000;
    private float CameraShake = 1;
    private string DamageMethodName = "Damage";

    private float init_hp;
    private float passed_time;

    private float damage_effect_time;

    private Color originalColor;
    private Renderer render_comp;

	void Start () {
        render_comp = GetComponent<Renderer> ();
        originalColor = render_comp.material.color;

        damage_effect_time = 0f;
        init_hp = hp;
    }

    void Update () {
        if(damage_effect_time > 0){
            render_comp.material.color = Color.red * Mathf.Abs(Mathf.Sin(40 * Time.time));

            damage_effect_time -= Time.deltaTime;
            if(damage_effect_time <= 0){
                // The tint scales with remaining hp: at half of init_hp, red moves halfway toward
                // 1 while green and blue are halved.
                render_comp.material.color = new Color (originalColor.r + (1f - originalColor.r) * (1f - hp / init_hp) , originalColor.g * (hp / init_hp), originalColor.b * (hp / init_hp) );
            }
        }
    }

    public void Damage(BulletMes b_mes){
        if (!FlexiDamageHandler.is_damage_available (b_mes, -2, 1)) {
            return;
        }
        exec_Damage ((int)b_mes.get_damage());
    }

    private void exec_Damage(int dmg){
        if (!FlexiNetworkManager.is_local_game ()) {
            if (FlexiNetworkManager.is_client ()) {
                return;
            }
            RpcDamage (dmg);
        }

        if (dmg < 0) {
            return;
        }

        // Only the sign of dmg matters here. With the default 45 hp, the 46th hit drives hp to -1
        // and destroys the satellite.
        hp = hp - 1f;
        damage_effect_time = 0.5f;

        if (hp < 0) {
            satellite_destroyed ();
            if (FlexiNetworkManager.is_server ()) {
                RpcDestroyed ();
            }
        }
    }

    [ClientRpc]
    public void RpcDamage(float dmg){
        if (HandOff(nameof(RpcDamage), dmg)) return;

        if (dmg < 0) {
            return;
        }
        if (FlexiNetworkManager.is_server ()) {
            return;
        }

        hp = hp - 1f;
        damage_effect_time = 0.5f;
    }

    [ClientRpc]
    public void RpcDestroyed(){
        if (HandOff(nameof(RpcDestroyed))) return;
        if (FlexiNetworkManager.is_server ()) {
            return;
        }
        satellite_destroyed ();
    }

    public void satellite_destroyed(){

        FlexiExplosion.play_exp_effect (transform.position);
        // Only a non-client side applies blast damage and notifies FlexiMineController, so clients
        // replaying RpcDestroyed only show the explosion.
        if (!FlexiNetworkManager.is_client ()) {
            FlexiExplosion.calc_exp_effect (0, 10, transform.position, Radius, -2, -1);
            FlexiMineController.check_satellite_alive ();
        }

        if (FlexiNetworkManager.is_local_game ()) {
            Destroy (this.gameObject);
        } else {
            // Online, only the server removes the object, through NetworkServer.Destroy.
            if (FlexiNetworkManager.is_server ()) {
                NetworkServer.Destroy (this.gameObject);
            }
        }
    }
}
