/*
 * Static helpers for explosions: play_exp_effect spawns effect_prefabs[0] from
 * flexi_prefab_manager at a point. calc_exp_effect applies area damage, pushes and camera shake to
 * every collider inside a sphere, then damages the voxel blocks around the center. Damage and
 * shake scale linearly with distance. A collider's reactions depend on whether it has a Rigidbody
 * or a vp_FPSController, and on its layer. Targets receive a BulletMes through SendMessage, so any
 * component on the hit object with the matching method name reacts.
 */
using UnityEngine;

public class FlexiExplosion : MonoBehaviour {
    
    private static float Force = 1000f;

    private static float UpForce = 500f;

    private static float CameraShake = 1f;

    //----------------------------------------
    //
    // 爆発エフェクト再生
    //
    //----------------------------------------
    public static void play_exp_effect (Vector3 p_pos) {
        Instantiate (flexi_prefab_manager.SP.effect_prefabs [0], p_pos, Quaternion.identity);
    }
    
    //---------------------------------------
    //
    // explode effect
    //
    //---------------------------------------
    public static void calc_exp_effect (int p_weapon_id, float exp_Damage, Vector3 p_pos, float Radius, int p_np, int p_team_id) {
        Collider[] hs = Physics.OverlapSphere (p_pos, Radius);
        
        for (int i=0; i<hs.Length; i++) {
            // Full strength at the center, 0 at Radius: with Radius 8 a collider 6 units away gets
            // 0.25. Distance is taken to the collider's transform position, so a large collider
            // overlapping the sphere with its origin outside gets a negative rate.
            float rate = 1f - Vector3.Distance (p_pos, hs [i].transform.position) / Radius;

            // Rigidbody colliders get damage and push independently: layers 29 and 15 skip the
            // damage, layer 17 skips the push, and other layers get both.
            if (hs [i].GetComponent<Rigidbody>()) {
                // プレイヤー含め魔法使いとミスイは爆発反応しない
                if ( hs[i].gameObject.layer != 29 && hs[i].gameObject.layer != 15) {
                    send_damage_mes (p_weapon_id, rate * exp_Damage, p_pos, p_np, hs[i], p_team_id);
                }

                // きき手関係は爆発反応しない
                if ( hs[i].gameObject.layer != 17) {
                    hs [i].GetComponent<Rigidbody> ().AddExplosionForce (Force, p_pos, Radius, UpForce);
                }
            } else {
                // プレイヤー・ボット
                if (hs [i].GetComponent<vp_FPSController> ()) {
                    vp_FPSCamera var_camera = hs [i].GetComponentInChildren<vp_FPSCamera> ();

                    if (var_camera) {
                        var_camera.DoBomb (rate * CameraShake);
                    }
                    
                    // 魔法使いは爆発反応しない
                    if (hs [i].gameObject.layer != 29) {
                        BulletMes b_mes = BulletMes.create_mes (p_np, p_weapon_id, rate * exp_Damage, p_pos, p_team_id, p_pos);
                        hs [i].gameObject.SendMessage ("Damage", b_mes, SendMessageOptions.DontRequireReceiver);
                    }
                // flexiDamagable
                } else if (hs[i].gameObject.layer == 25 || hs[i].gameObject.layer == 24) {
                    send_damage_mes (p_weapon_id, rate * exp_Damage, p_pos, p_np, hs[i], p_team_id);
                // ミスイ
                } else if (hs [i].gameObject.layer == 23) {
                    BulletMes b_mes = BulletMes.create_mes (p_np, p_weapon_id, rate * exp_Damage, p_pos, p_team_id, p_pos);
                    // This layer receives exp_damage instead of Damage, so its handler must use
                    // that name.
                    hs [i].gameObject.SendMessage ("exp_damage", b_mes, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        
        // Runs after the collider loop on every call, even if the sphere caught nothing.
        exec_block_damage (p_pos);
    }
    
    //----------------------------
    //
    // send tyuudan damage
    //
    //----------------------------
    private static void send_damage_mes (int p_weapon_id, float exp_Damage, Vector3 p_pos, int p_np, Collider hit, int p_team_id) {
        // Both the hit position and the origin are set to the explosion center.
        BulletMes b_mes = BulletMes.create_mes (p_np, p_weapon_id, exp_Damage, p_pos, p_team_id, p_pos);
        
        // 取得したColiderオブジェクト
        hit.GetComponent<Collider> ().SendMessage ("Damage", b_mes, SendMessageOptions.DontRequireReceiver);
    }
    
    //----------------------------
    //
    // ブロックにダメージ
    //
    //----------------------------
    public static void exec_block_damage (Vector3 p_pos) {
        // One try covers every call, so an exception from any block skips the blocks after it and
        // is swallowed.
        try {
            // Floors to the containing block; for example (2.7, -0.2, 5.0) becomes (2, -1, 5).
            Vector3 hit_pos = new Vector3 (Mathf.Floor (p_pos.x), Mathf.Floor (p_pos.y), Mathf.Floor (p_pos.z));

            int var_exp_damage = 30;

            // Hits the center block, its 6 face neighbours and its 12 edge neighbours, 19 blocks
            // in all, each for 30; the 8 corner blocks are left out.
            MyWorld.chunk_damage (var_exp_damage, hit_pos, false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 1, 0, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 (-1, 0, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0, 1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0,-1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0, 0, 1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0, 0,-1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 1, 1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 1,-1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 (-1, 1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 (-1,-1, 0), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0, 1, 1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0,-1, 1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0, 1,-1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 0,-1,-1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 1, 0, 1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 (-1, 0, 1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 ( 1, 0,-1), false);
            MyWorld.chunk_damage (var_exp_damage, hit_pos + new Vector3 (-1, 0,-1), false);
        } catch {
            //チャンクが登録されていない場合はスルー
        }
    }
}
